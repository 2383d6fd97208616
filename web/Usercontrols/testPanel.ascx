<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_testPanel" %>
<asp:Label ID="Label1" runat="server"></asp:Label>
