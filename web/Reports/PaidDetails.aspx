<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_PaidDetails" %>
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
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_RemitDate %>" /></td><td><ky:MinDate ID="txtPaidDateStart" runat="server" /> - <ky:MaxDate ID="txtPaidDateEnd" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblorderdate %>" /></td><td><ky:MinDate ID="txtOrderDateStart" runat="server" /> - <ky:MaxDate ID="txtOrderDateEnd" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_OrderNo %>" /></td><td><asp:TextBox ID="txtOrderNo" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblSalesman %>" /></td><td><asp:TextBox ID="txtEmpName" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Remit_Creator %>" /></td><td><asp:TextBox ID="txtPaidCreator" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ContractPayMethod %>" /></td><td><asp:DropDownList ID="ddlPayMethod" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:Report_PaidStatus %>" /></td><td><asp:DropDownList ID="ddlPaidStatus" runat="server" /></td></tr>
        </table>
        <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <ky:KYlabel ID="KYlbl_totals" runat="server" />
        <rsweb:ReportViewer ID="rptResult" runat="server"></rsweb:ReportViewer>
    </form>
</body>
</html>
