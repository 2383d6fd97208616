<%@ Control Language="C#" AutoEventWireup="true" Inherits="Studio_Usercontrols_Calendar" %>
<asp:Calendar ID="Calendar1" runat="server" OnDayRender="Calendar1_DayRender" OnPreRender="Calendar1_PreRender" OnSelectionChanged="Calendar1_SelectionChanged" />
