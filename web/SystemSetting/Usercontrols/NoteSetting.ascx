<%@ Control Language="C#" AutoEventWireup="true" Inherits="SystemSetting_Usercontrols_NoteSetting" %>
<asp:Menu ID="menuNote" runat="server" Orientation="Horizontal">
    <Items>
        <asp:MenuItem Text="基本设置" Value="0" NavigateUrl="~/SystemSetting/SysBaseSetting.aspx?type=0"></asp:MenuItem>
        <asp:MenuItem Text="提醒设置" Value="1" NavigateUrl="~/SystemSetting/AwareSetting.aspx?type=1"></asp:MenuItem>
        <asp:MenuItem Text="自动编号" Value="2" NavigateUrl="~/SystemSetting/AutoIDSetting.aspx?type=2"></asp:MenuItem>
        <asp:MenuItem Text="便签设置" Value="3" NavigateUrl="~/SystemSetting/NoteSetting.aspx?type=3"></asp:MenuItem>
    </Items>
</asp:Menu>
