<%@ Control Language="C#" AutoEventWireup="true" Inherits="Studio_Usercontrols_DateTimePick" %>
<asp:DropDownList ID="ddlHour" runat="server" /> : <asp:DropDownList ID="ddlMinute" runat="server" />
