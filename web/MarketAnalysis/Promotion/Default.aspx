<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Promotion_Default" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblCompany" runat="server"></asp:Label>
        <asp:Label ID="lblStartDT" runat="server"></asp:Label>
        <asp:Label ID="lblEndDT" runat="server"></asp:Label>
        <rsweb:ReportViewer ID="rvMain" runat="server"></rsweb:ReportViewer>
    </form>
</body>
</html>
