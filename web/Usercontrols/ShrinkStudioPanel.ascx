<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_ShrinkStudioPanel" %>
<div>
        <div id="MenuTitle" runat="server" style="cursor: pointer;" onclick='<%# "StrinkPanel(this, document.getElementById(\"" + HideControlID + "\"))" %>'><span></span><%# Title %></div>
        <div id="Content" runat="server"></div>
</div>
