<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_ExpenseStatistics" %>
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
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeeOcccurDT %>" /></td><td><ky:MinDate ID="txtOccurDateStart" runat="server" /> - <ky:MaxDate ID="txtOccurDateEnd" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeePaystatus %>" /></td><td><asp:DropDownList ID="ddlExpenseStatus" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeeTpye %>" /></td><td><asp:DropDownList ID="ddlExpenseType" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblSalesman %>" /></td><td><asp:TextBox ID="txtEmpName" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ContractNo %>" /></td><td><asp:TextBox ID="txtContractNo" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_OpportunitySubject %>" /></td><td><asp:TextBox ID="txtOppSubject" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeeNO %>" /></td><td><asp:TextBox ID="txtExpenseNo" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeeDetailDescription %>" /></td><td><asp:TextBox ID="txtExpenseDetails" runat="server" /></td></tr>
        </table>
        <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <ky:KYlabel ID="KYlbl_totals" runat="server" />
        <rsweb:ReportViewer ID="rptResult" runat="server"></rsweb:ReportViewer>
    </form>
</body>
</html>
