<%@ Control Language="C#" AutoEventWireup="true" Inherits="Studio_Usercontrols_CareAndWake" %>
<asp:Repeater ID="rptMsgStatistic" runat="server">
    <ItemTemplate><div><a href='<%# ResolveUrl("~/Studio/CareAndWake/RemindMsgList.aspx?RMDTYPE=" + Eval("RMD_TYPE")) %>' target="main"><%# GetMutillanguage(Eval("CDE_CODE_DESCR").ToString()) %> (<%# Eval("NUMBERS") %>)</a></div></ItemTemplate>
</asp:Repeater>
