<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemDescrption" %>
<%@ Register Src="~/UserControls/SystemDictionary.ascx" TagName="SystemDictionary" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Menu ID="menuNav" runat="server" Orientation="Horizontal" OnMenuItemClick="menuNav_MenuItemClick">
            <Items>
                <asp:MenuItem Text="<%$ Lang:SystemSetting_ProgClass_1 %>" Value="1"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:SMENUFUNC_MENUTEXT_6 %>" Value="2"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:销售行动 %>" Value="3"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:SMENUFUNC_MENUTEXT_5 %>" Value="4"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:基础资料 %>" Value="5"></asp:MenuItem>
            </Items>
        </asp:Menu>
        <asp:MultiView ID="muvList" runat="server">
            <asp:View ID="vCustResource" runat="server"><uc1:SystemDictionary ID="sdCustResource" runat="server" ClassType="CustResource" /></asp:View>
            <asp:View ID="vCustService" runat="server"><uc1:SystemDictionary ID="sdCustService" runat="server" ClassType="CustService" /></asp:View>
            <asp:View ID="vSellAction" runat="server"><uc1:SystemDictionary ID="sdSellAction" runat="server" ClassType="SellAction" /></asp:View>
            <asp:View ID="vMartAnalyse" runat="server"><uc1:SystemDictionary ID="sdMartAnalyse" runat="server" ClassType="MartAnalyse" /></asp:View>
            <asp:View ID="vBaseData" runat="server"><uc1:SystemDictionary ID="sdBaseData" runat="server" ClassType="BaseData" /></asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
