<%@ Control Language="C#" AutoEventWireup="true" Inherits="Studio_Usercontrols_CareAndWake" %>
<asp:Repeater ID="rptMsgStatistic" runat="server">
    <ItemTemplate><div><a href='<%# ResolveUrl("~/Studio/CareAndWake/RemindMsgList.aspx?RMDTYPE=" + Eval("RMD_TYPE")) %>' target="main"><%# Eval("CDE_CODE_DESCR") %> (<%# Eval("NUMBERS") %>)</a></div></ItemTemplate>
</asp:Repeater>
