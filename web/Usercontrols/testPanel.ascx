<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_testPanel" %>
<div>
        <asp:Label ID="Label1" runat="server" />
</div>
