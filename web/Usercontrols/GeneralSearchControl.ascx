<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_GeneralSearchControl" %>
<div>
        <asp:Table ID="tblSearchCondition" runat="server"></asp:Table>
</div>
