<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Reports_SalesReport" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:PlaceHolder ID="phQuery" runat="server"></asp:PlaceHolder>
        <asp:HiddenField ID="hidInfo" runat="server" Value="true" />
        <asp:Button ID="btnReport" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnReport_Click" />
        <asp:Button ID="btnDetail" runat="server" Text="<%$ Lang:COMMON_Button_ReportData %>" />
        <asp:Label ID="labStartDate" runat="server"></asp:Label>
        <asp:Label ID="labEndDate" runat="server"></asp:Label>
        <asp:Label ID="labError" runat="server"></asp:Label>
        <rsweb:ReportViewer ID="rvResutl" runat="server"></rsweb:ReportViewer>
    </form>
</body>
</html>
