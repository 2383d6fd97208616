<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_AddPaymentQuomodo" %>
<script type="text/javascript" src='<%= ResolveUrl("~/Javascripts/calendar.js") %>'></script>
<table>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_PaymentPercentage %>" /></td><td><asp:TextBox ID="txt_SCP_PAY_PERC" runat="server"></asp:TextBox>%</td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_PayAcount %>" /></td><td><asp:TextBox ID="txt_SCP_PAY_AMT" runat="server"></asp:TextBox></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_PayDate %>" /></td><td><asp:TextBox ID="txt_SCP_PAY_DT" runat="server"></asp:TextBox></td></tr>
</table>
<asp:Button ID="btn_Save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btn_Save_Click" />
<asp:Button ID="btn_Cancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btn_Cancel_Click" />
