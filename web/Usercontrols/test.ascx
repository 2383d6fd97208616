<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_test" %>
<asp:Table ID="tbl" runat="server"></asp:Table>
