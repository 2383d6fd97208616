<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Orders_FindOrder" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OrderNo %>" /><asp:TextBox ID="txtOrderNumber" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /><asp:TextBox ID="txtCustomerName" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_OrderStatus %>" /><asp:DropDownList ID="drpOrderStatus" runat="server"></asp:DropDownList>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_StartTime %>" /><asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndTime %>" /><asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:GridView ID="gvOrder" runat="server" AutoGenerateColumns="false"><Columns>
<asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_OrderNo %>"><ItemTemplate><asp:LinkButton ID="lbtnOrderNumber" runat="server" OnClick="lbtnOrderNumber_Click" Text='<%# Eval("ODMT_NO") %>'></asp:LinkButton></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="ODMT_CUST_NAME" HeaderText="<%$ Lang:CustomerResource_CustName %>" />
<asp:BoundField DataField="EMP_NAME" HeaderText="<%$ Lang:SalesBehavior_lblSalesman %>" />
<asp:BoundField DataField="CDE_CODE_DESCR" HeaderText="<%$ Lang:SalesBehavior_OrderStatus %>" />
<asp:BoundField DataField="ODMT_TOTAL" HeaderText="<%$ Lang:SalesBehavior_TotalAmount %>" />
<asp:BoundField DataField="ODMT_CREATE_DT" HeaderText="<%$ Lang:Report_CreatedDate %>" />
</Columns></asp:GridView>
        <cc1:AspNetPager ID="anpLink" runat="server" PageSize="10" OnPageChanged="anpLink_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
