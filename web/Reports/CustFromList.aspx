<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustFromList" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Report_DistributionPattern %>" /></td><td><asp:DropDownList ID="ddlReportDR" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:Report_CreatedDate %>" /></td><td><ky:MinDate ID="txtStartDT" runat="server" /> - <ky:MaxDate ID="txtEndDT" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Report_EscOwer %>" /></td><td><asp:TextBox ID="txtEscOwner" runat="server" /><asp:HiddenField ID="hfd_emp" runat="server" /><ky:KYButton ID="btnSearchEmp" runat="server" Text="..." UseSubmitBehavior="false" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Province %>" /></td><td><asp:TextBox ID="txtProvince" runat="server" /><asp:HiddenField ID="hdnProvince" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_City %>" /></td><td><asp:TextBox ID="txtCity" runat="server" /><asp:HiddenField ID="hdnCity" runat="server" /></td></tr>
        </table>
        <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Label ID="lblEmpty" runat="server" Visible="false" Text="<%$ Lang:COMMON_GridView_EmptyDataText %>" />
        <rsweb:ReportViewer ID="report_cust_value" runat="server" Visible="false"></rsweb:ReportViewer>
    </form>
</body>
</html>
