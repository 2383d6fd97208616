<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerRelation_ContactManBaseInfo" %>
<table>
    <tr><td><asp:Label ID="lblKey" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblName" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblNickName" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblLevel" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblEmail" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblHomepage" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblQQ" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblMsn" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblMarried" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblHealth" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblDeformity" runat="server" /></td></tr>
</table>
