<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_NewVenditionExpenditure" %>
<asp:Button ID="btn_CustSearche" runat="server" Text="<%$ Lang:COMMON_Markup_CustomerSearch %>" OnClick="btn_CustSearche_Click" />
<asp:Button ID="btn_Save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btn_Save_Click" />
<asp:Button ID="btn_Cancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btn_Cancel_Click" />
