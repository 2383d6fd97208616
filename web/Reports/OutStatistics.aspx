<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_OutStatistics" %>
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
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_GoToVisitCust_Time %>" /></td><td><ky:MinDate ID="txtOutDateStart" runat="server" /> - <ky:MaxDate ID="txtOutDateEnd" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:Studio_GoToVisitCust_Status %>" /></td><td><asp:DropDownList ID="ddlOutStatus" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:Studio_GoToVisitCust_EMP %>" /></td><td><asp:TextBox ID="txtEmpName" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_GoToVisitCust_Join %>" /></td><td><asp:TextBox ID="txtJoiners" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Contact %>" /></td><td><asp:TextBox ID="txtCCM" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /></td><td><asp:TextBox ID="txtAddress" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ContactTel %>" /></td><td><asp:TextBox ID="txtCCMTel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_GoToVisitCust_Subject %>" /></td><td><asp:TextBox ID="txtSubject" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Remark %>" /></td><td><asp:TextBox ID="txtRemark" runat="server" /></td></tr>
        </table>
        <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <ky:KYlabel ID="KYlbl_totals" runat="server" />
        <rsweb:ReportViewer ID="rptResult" runat="server"></rsweb:ReportViewer>
    </form>
</body>
</html>
