<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_ShrinkPanel" %>
<table width="100%" cellpadding="0" cellspacing="0">
    <tr>
        <td id="TitleBar" runat="server"><img id="ShrinkBtn" runat="server" alt="" /></td>
    </tr>
    <tr>
        <td id="Content" runat="server"></td>
    </tr>
</table>
