<%@ Control Language="C#" AutoEventWireup="true" Inherits="testPanel" %>
<asp:Label ID="Label1" runat="server"></asp:Label>
<asp:TextBox ID="TextBox1" runat="server"></asp:TextBox>
<asp:Button ID="Button1" runat="server" />
