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
        <ky:MinDate ID="txtPaidDateStart" runat="server" /><ky:MaxDate ID="txtPaidDateEnd" runat="server" />
        <ky:MinDate ID="txtOrderDateStart" runat="server" /><ky:MaxDate ID="txtOrderDateEnd" runat="server" />
        <asp:TextBox ID="txtCustName" runat="server" /><asp:TextBox ID="txtOrderNo" runat="server" /><asp:TextBox ID="txtEmpName" runat="server" /><asp:TextBox ID="txtPaidCreator" runat="server" />
        <asp:DropDownList ID="ddlPayMethod" runat="server" /><asp:DropDownList ID="ddlPaidStatus" runat="server" />
        <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <ky:KYlabel ID="KYlbl_totals" runat="server" />
        <rsweb:ReportViewer ID="rptResult" runat="server"></rsweb:ReportViewer>
    </form>
</body>
</html>
