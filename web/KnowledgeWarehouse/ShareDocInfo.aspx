<%@ Page Language="C#" AutoEventWireup="true" Inherits="KnowledgeWarehouse_ShareDocInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Src="~/Usercontrols/AttachFile.ascx" TagName="AttachFile" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:Label ID="lblMsg" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Knowledge_Title %>" /></td><td><asp:TextBox ID="txtTitle" runat="server" /><ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtTitle" Display="Dynamic" ErrorMessage="*" EnableClientScript="false" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Type %>" /></td><td><asp:DropDownList ID="ddlType" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Knowledge_Keyword %>" /></td><td><asp:TextBox ID="txtKeyWords" runat="server" /> <asp:CheckBox ID="chkShare" Text="<%$ Lang:COMMON_Markup_Share %>" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemDescription %>" /></td><td><asp:TextBox ID="txtDescr" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Solution %>" /></td><td><asp:TextBox ID="txtSolution" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Analyze %>" /></td><td><asp:TextBox ID="txtAnalyse" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Attachment %>" /></td><td><uc1:AttachFile ID="AttachFile" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="hfOptype" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" UseSubmitBehavior="false" />
    </form>
</body>
</html>
