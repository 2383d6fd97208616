<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_RequestDetails" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_AskTitle %>" /></td><td><asp:TextBox ID="txtSubject" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_RequestDate %>" /></td><td><ky:MinDate ID="txtRequestDateStart" runat="server" /> - <ky:MaxDate ID="txtRequestDateEnd" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_RequestType %>" /></td><td><asp:DropDownList ID="ddlRequestType" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_Status %>" /></td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:Report_Satisfaction %>" /></td><td><asp:DropDownList ID="ddlCustSatis" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_AskCreator %>" /></td><td><asp:TextBox ID="txtCreator" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_dealWith %>" /></td><td><asp:TextBox ID="txtProcessedBy" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_ProcessDT %>" /></td><td><ky:MinDate ID="txtProcessedDateStart" runat="server" /> - <ky:MaxDate ID="txtProcessedDateEnd" runat="server" /></td></tr>
        </table>
        <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <ky:KYlabel ID="KYlbl_totals" runat="server" />
        <rsweb:ReportViewer ID="rptResult" runat="server"></rsweb:ReportViewer>
    </form>
</body>
</html>
