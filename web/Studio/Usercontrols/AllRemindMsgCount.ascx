<%@ Control Language="C#" AutoEventWireup="true" Inherits="Studio_Usercontrols_AllRemindMsgCount" %>
<asp:HyperLink ID="hlRemindMsgCount" runat="server" />
