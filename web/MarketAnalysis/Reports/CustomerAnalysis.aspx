<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Reports_CustomerAnalysis" %>
<%@ Register Src="~/MarketAnalysis/Usercontrols/RptCustLost.ascx" TagName="RptCustLost" TagPrefix="uc1" %>
<%@ Register Src="~/MarketAnalysis/Usercontrols/RptCustActive.ascx" TagName="RptCustActive" TagPrefix="uc1" %>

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
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_CustLostReport %>" Value="0"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_CustTrendReport %>" Value="1"></asp:MenuItem>
            </Items>
        </asp:Menu>
        <asp:MultiView ID="mvMain" runat="server">
            <asp:View ID="View0" runat="server">
                <uc1:RptCustLost ID="RptCustLost" runat="server" />
            </asp:View>
            <asp:View ID="View1" runat="server">
                <uc1:RptCustActive ID="RptCustActive" runat="server" />
            </asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
