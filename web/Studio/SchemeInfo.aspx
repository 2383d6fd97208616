<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_SchemeInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Src="~/Usercontrols/AttachFile.ascx" TagName="AttachFile" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <div id="topEditDiv" runat="server"><asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>" /></div>
        <asp:Label ID="lblMsg" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_Title %>" /></td><td colspan="3"><asp:TextBox ID="txtTitle" runat="server" />
                <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtTitle" Display="Dynamic" ErrorMessage="*" EnableClientScript="false" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><ky:DatePicker ID="txtStartDT" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:Studio_CompletionDate %>" /></td><td><ky:DatePicker ID="txtEndDT" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_CurrentStatus %>" /></td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CODE_DESCR_SCH_PRIORITY_CAPTION %>" /></td><td><asp:DropDownList ID="ddlPriority" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_GoToVisitCust_Join %>" /></td><td colspan="3"><asp:TextBox ID="txtParticipant" runat="server" ReadOnly="true" />
                <ky:KYButton ID="btnSearchEmp" runat="server" Text="..." OnClick="btnSearchEmp_Click" />
                <asp:HiddenField ID="hfChange" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /></td><td colspan="3"><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:备注 %>" /></td><td colspan="3"><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <uc1:AttachFile ID="AttachFile" runat="server" />
        <asp:HiddenField ID="hfOptype" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" UseSubmitBehavior="false" />
    </form>
</body>
</html>
