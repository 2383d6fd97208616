<%@ Page Language="C#" AutoEventWireup="true" Inherits="NewCustList" %>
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
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Report_CreatedDate %>" /></td><td><ky:MinDate ID="txtStartDT" runat="server" /> - <ky:MaxDate ID="txtEndDT" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:Report_EscOwer %>" /></td><td><asp:TextBox ID="txtEscOwner" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Report_CreatedBy %>" /></td><td><asp:TextBox ID="txtCreatedBy" runat="server" /></td></tr>
        </table>
        <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <ky:KYButton ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" OnClick="btnPrint_Click" />
        <ky:KYButton ID="btnExportToExcel" runat="server" Text="<%$ Lang:导出 %>" OnClick="btnExportToExcel_Click" />
        <asp:HiddenField ID="hfLoad" runat="server" Value="0" />
        <input type="hidden" id="hfSortField" runat="server" /><input type="hidden" id="hfSortDirection" runat="server" />
        <ky:KYlabel ID="KYlbl_totals" runat="server" />
        <rsweb:ReportViewer ID="rptResult" runat="server"></rsweb:ReportViewer>
    </form>
</body>
</html>
