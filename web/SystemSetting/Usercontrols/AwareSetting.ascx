<%@ Control Language="C#" AutoEventWireup="true" Inherits="SystemSetting_Usercontrols_AwareSetting" %>
<table>
    <tr>
        <td><asp:Label ID="lblAwareType" runat="server"></asp:Label></td>
        <td><asp:RadioButtonList ID="RadioButtonList6" runat="server" RepeatDirection="Horizontal"></asp:RadioButtonList></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_AwokeAdvanceDays %>" /></td><td><asp:TextBox ID="TextBox3" runat="server"></asp:TextBox></td>
        <td><asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal"></asp:RadioButtonList></td>
    </tr>
</table>
