<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_SalesSatusProfile" %>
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
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Report_SalesDate %>" /></td><td><ky:MinDate ID="txtStartDT" runat="server" /> - <ky:MaxDate ID="txtEndDT" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblSalesman %>" /></td><td><asp:TextBox ID="txtEscOwner" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ProductName %>" /></td><td><asp:TextBox ID="txtProdName" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Remark %>" /></td><td><asp:TextBox ID="txtRemarks" runat="server" /></td></tr>
        </table>
        <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:HiddenField ID="hfLoad" runat="server" Value="0" />
        <ky:KYlabel ID="KYlbl_totals" runat="server" />
        <rsweb:ReportViewer ID="rptResult" runat="server"></rsweb:ReportViewer>
    </form>
</body>
</html>
