<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Usercontrols_TextQuestion" %>
<table>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_NO. %>" /></td><td><asp:TextBox ID="txtNo" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemContent %>" /></td><td><asp:TextBox ID="txtContext" runat="server" TextMode="MultiLine" /></td></tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RequiredAnswer %>" /></td>
        <td>
            <asp:RadioButtonList ID="radlYesNo" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="1" Text="<%$ Lang:是 %>" Selected="True" />
                <asp:ListItem Value="0" Text="<%$ Lang:否 %>" />
            </asp:RadioButtonList>
        </td>
    </tr>
</table>
