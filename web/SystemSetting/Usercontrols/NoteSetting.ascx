<%@ Control Language="C#" AutoEventWireup="true" Inherits="SystemSetting_Usercontrols_NoteSetting" %>
<asp:Menu ID="menuNote" runat="server" Orientation="Horizontal">
    <Items>
        <asp:MenuItem Text="<%$ Lang:COMMON_Menu_BasicSetting %>" Value="0" NavigateUrl="~/SystemSetting/SysBaseSetting.aspx?type=0"></asp:MenuItem>
        <asp:MenuItem Text="<%$ Lang:提醒设置 %>" Value="1" NavigateUrl="~/SystemSetting/AwareSetting.aspx?type=1"></asp:MenuItem>
        <asp:MenuItem Text="<%$ Lang:COMMON_Message_AutoNumber %>" Value="2" NavigateUrl="~/SystemSetting/AutoIDSetting.aspx?type=2"></asp:MenuItem>
        <asp:MenuItem Text="<%$ Lang:COMMON_Menu_NoteSetting %>" Value="3" NavigateUrl="~/SystemSetting/NoteSetting.aspx?type=3"></asp:MenuItem>
    </Items>
</asp:Menu>
