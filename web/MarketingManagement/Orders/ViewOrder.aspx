<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Orders_ViewOrder" %>
<%@ Register Src="~/MarketingManagement/Usercontrols/ViewCheckRecord.ascx" TagName="ViewCheckRecord" TagPrefix="uc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hdOrderno" runat="server" />
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OrderNo %>" /><asp:TextBox ID="txtOrderNumber" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblSalesman %>" /><asp:TextBox ID="txtEmployeeName" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblorderdate %>" /><asp:TextBox ID="txtOrderDate" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuotationNo %>" /><asp:TextBox ID="txtQuoteNumber" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /><asp:TextBox ID="txtCustomerName" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_OrderStatus %>" /><asp:TextBox ID="txtOrderStatus" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:销售机会 %>" /><asp:TextBox ID="txtSaleHap" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /><asp:TextBox ID="txtAddress" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Province %>" /><asp:TextBox ID="txtState" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_City %>" /><asp:TextBox ID="txtCity" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ZipCode %>" /><asp:TextBox ID="txtZip" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_PayMethod %>" /><asp:TextBox ID="txtPayMode" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_PayCondition %>" /><asp:TextBox ID="txtPayTerm" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_TotalAmount %>" /><asp:Label ID="lblTotalMoney" runat="server"></asp:Label>
        <asp:GridView ID="gvOrderItem" runat="server" AutoGenerateColumns="false"><Columns>
<asp:BoundField DataField="ODIT_SEQ" HeaderText="<%$ Lang:SalesBehavior_QuotSN %>" />
<asp:BoundField DataField="ODIT_SKNO" HeaderText="<%$ Lang:SalesBehavior_ProductNO %>" />
<asp:BoundField DataField="ODIT_SKNAME" HeaderText="<%$ Lang:SalesBehavior_ProductName %>" />
<asp:BoundField DataField="ODIT_SPEC" HeaderText="<%$ Lang:SystemSetting_ProductSize %>" />
<asp:BoundField DataField="ODIT_UNIT" HeaderText="<%$ Lang:SalesBehavior_Unit %>" />
<asp:BoundField DataField="ODIT_PRICE" HeaderText="<%$ Lang:SalesBehavior_UnitPrice %>" />
<asp:BoundField DataField="ODIT_QTY" HeaderText="<%$ Lang:SalesBehavior_Qty %>" />
<asp:BoundField DataField="ODIT_DIS" HeaderText="<%$ Lang:SalesBehavior_Discount %>" />
<asp:BoundField DataField="FACT_PRICE" HeaderText="<%$ Lang:COMMON_Markup_ActualPrice %>" />
<asp:BoundField DataField="TOTAL_MONEY" HeaderText="<%$ Lang:COMMON_Markup_Subtotal %>" />
</Columns></asp:GridView>
        <uc1:ViewCheckRecord ID="ViewCheckRecord1" runat="server" />
        <uc1:ViewCheckRecord ID="ViewCheckRecord2" runat="server" />
        <uc2:EditInfo ID="EditInfo" runat="server" />
        <asp:Button ID="btnComplete" runat="server" Text="<%$ Lang:完成 %>" OnClick="btnComplete_Click" />
    </form>
</body>
</html>
