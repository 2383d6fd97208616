<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_MemoInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server"><asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>" /></div>
        <asp:Label ID="lblMsg" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_MemoTitle %>" /></td><td><asp:TextBox ID="txtTitle" runat="server" />
                <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtTitle" Display="Dynamic" ErrorMessage="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_MemoTime %>" /></td><td><asp:TextBox ID="txtMemoTime" runat="server" />
                <ky:KYRequiredFieldValidator ID="Req2" runat="server" ControlToValidate="txtMemoTime" Display="Dynamic" ErrorMessage="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /></td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:CheckBox ID="chkRemind" runat="server" /></td><td><asp:TextBox ID="txtRemindValue" runat="server" />
                <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Unit %>" /> <asp:DropDownList ID="drpRemindType" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="hfOptype" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" UseSubmitBehavior="false" />
    </form>
</body>
</html>
