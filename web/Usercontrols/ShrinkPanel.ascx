<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_ShrinkPanel" %>
<table width="100%" cellpadding="0" cellspacing="0">
    <tr>
        <td id="TitleBar" runat="server" style="cursor: pointer;" background='<%# TitleBackground %>' onclick='<%# "StrinkPanel(document.getElementById(\"" + HideControlID + "\"))" %>'>
            <img id="ShrinkBtn" runat="server" src='<%# TitleButtonImg %>' alt="" />
            <%# Title %>
        </td>
    </tr>
    <tr>
        <td id="Content" runat="server"></td>
    </tr>
</table>
