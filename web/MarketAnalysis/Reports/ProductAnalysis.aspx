<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Reports_ProductAnalysis" %>
<%@ Register Src="~/MarketAnalysis/Usercontrols/RptProductSalesQuantity.ascx" TagName="RptProductSalesQuantity" TagPrefix="uc1" %>
<%@ Register Src="~/MarketAnalysis/Usercontrols/RptProductSaleroom.ascx" TagName="RptProductSaleroom" TagPrefix="uc1" %>
<%@ Register Src="~/MarketAnalysis/Usercontrols/RptProductComplaint.ascx" TagName="RptProductComplaint" TagPrefix="uc1" %>
<%@ Register Src="~/MarketAnalysis/Usercontrols/RptSingleProductSalesQuantity.ascx" TagName="RptSingleProductSalesQuantity" TagPrefix="uc1" %>
<%@ Register Src="~/MarketAnalysis/Usercontrols/RptSingleProductSaleroom.ascx" TagName="RptSingleProductSaleroom" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Menu ID="menuNav" runat="server" Orientation="Horizontal" OnMenuItemClick="menuNav_MenuItemClick">
            <Items>
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_TotalSalesQuantityReport %>" Value="0"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_TotalSalesAmountReport %>" Value="1"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_ProductSatisfactionReport %>" Value="2"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_ProductSalesQuantityReport %>" Value="3"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_ProductSalesAmountReport %>" Value="4"></asp:MenuItem>
            </Items>
        </asp:Menu>
        <asp:MultiView ID="mvMain" runat="server">
            <asp:View ID="View0" runat="server">
                <uc1:RptProductSalesQuantity ID="RptProductSalesQuantity" runat="server" />
            </asp:View>
            <asp:View ID="View1" runat="server">
                <uc1:RptProductSaleroom ID="RptProductSaleroom" runat="server" />
            </asp:View>
            <asp:View ID="View2" runat="server">
                <uc1:RptProductComplaint ID="RptProductComplaint" runat="server" />
            </asp:View>
            <asp:View ID="View3" runat="server">
                <uc1:RptSingleProductSalesQuantity ID="RptSingleProductSalesQuantity" runat="server" />
            </asp:View>
            <asp:View ID="View4" runat="server">
                <uc1:RptSingleProductSaleroom ID="RptSingleProductSaleroom" runat="server" />
            </asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
