<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Outbound_Outbound" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Menu ID="Menu1" runat="server" Orientation="Horizontal" OnMenuItemClick="Menu1_MenuItemClick">
            <Items>
                <asp:MenuItem Text="<%$ Lang:SMENUFUNC_MENUTEXT_3151 %>" Value="0" />
                <asp:MenuItem Text="<%$ Lang:SMENUFUNC_MENUTEXT_3141 %>" Value="1" />
            </Items>
        </asp:Menu>
        <asp:MultiView ID="MultiView1" runat="server">
            <asp:View ID="viewComplain" runat="server"><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_3151 %>" /></asp:View>
            <asp:View ID="viewConsultation" runat="server"><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_3141 %>" /></asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
