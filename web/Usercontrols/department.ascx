<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_department" %>
<div>
        <asp:HiddenField ID="hfwidth" runat="server" />
        <asp:HiddenField ID="hfdeptid" runat="server" />
        <asp:HiddenField ID="hfdeptname" runat="server" />
        <asp:HiddenField ID="hfselecid" runat="server" />
        <input id="divshow" runat="server" type="text" />
        <span id="tips" runat="server"></span>
        <asp:TreeView ID="tvGroupList" runat="server"></asp:TreeView>
</div>
