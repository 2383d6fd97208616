<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_EditInfo" %>
<div>
        <table><tr><td id="tdr" runat="server"></td></tr></table>
</div>
