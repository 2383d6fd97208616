<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_HeaderTop" %>
<div>
    <asp:Label ID="lblUser" runat="server"></asp:Label>
    <asp:Label ID="lblRegisterInfo" runat="server"></asp:Label>
    <div id="myAdv" runat="server"></div>
    <asp:Literal runat="server" Text="<%$ Lang:LoginPage_SelectLanguage %>" /> <asp:DropDownList ID="ddlLanguage" runat="server"></asp:DropDownList>
    <input id="btnSubmit" runat="server" type="button" value="<%$ Lang:COMMON_Button_OK %>" onserverclick="btnSubmit_ServerClick" />
</div>
