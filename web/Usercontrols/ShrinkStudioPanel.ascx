<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_ShrinkStudioPanel" %>
<div>
        <div id="MenuTitle" runat="server"></div>
        <div id="Content" runat="server"></div>
</div>
