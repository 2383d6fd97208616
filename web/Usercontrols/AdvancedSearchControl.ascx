<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_AdvancedSearchControl" %>
<div>
        <asp:Table ID="tblSearchCondition" runat="server"></asp:Table>
</div>
