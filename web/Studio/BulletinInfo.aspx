<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_BulletinInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Src="~/Usercontrols/AttachFile.ascx" TagName="AttachFile" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <div id="topEditDiv" runat="server"><asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>" /></div>
        <asp:Label ID="lblMsg" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_Title %>" /></td><td><asp:TextBox ID="txtTitle" runat="server" /><ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtTitle" Display="Dynamic" ErrorMessage="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_ReleasedBy %>" /></td><td><asp:TextBox ID="txtCreateBy" runat="server" ReadOnly="true" /></td></tr>
            <tr><td></td><td><asp:RadioButtonList ID="rblSendTo" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblSendTo_SelectedIndexChanged">
                <asp:ListItem Value="1"></asp:ListItem>
                <asp:ListItem Value="2"></asp:ListItem>
            </asp:RadioButtonList></td></tr>
            <tr id="trSendTo" runat="server" visible="false"><td><asp:Literal runat="server" Text="<%$ Lang:Studio_SendToSpec %>" /></td><td>
                <asp:TextBox ID="txtSendTo" runat="server" ReadOnly="true" />
                <ky:KYButton ID="btnSearchEmp" runat="server" Text="..." OnClick="btnSearchEmp_Click" />
                <ky:KYRequiredFieldValidator ID="Req3" runat="server" ControlToValidate="txtSendTo" Display="Dynamic" ErrorMessage="*" />
            </td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /></td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /><ky:KYRequiredFieldValidator ID="Req2" runat="server" ControlToValidate="txtContent" Display="Dynamic" ErrorMessage="*" /></td></tr>
        </table>
        <uc1:AttachFile ID="AttachFile" runat="server" />
        <asp:CheckBox ID="chkRelease" runat="server" Text="<%$ Lang:COMMON_Markup_Publish %>" />
        <asp:HiddenField ID="hfOptype" runat="server" />
        <asp:HiddenField ID="hfChange" runat="server" />
        <asp:HiddenField ID="hfBULKey" runat="server" />
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" UseSubmitBehavior="false" />
    </form>
</body>
</html>
