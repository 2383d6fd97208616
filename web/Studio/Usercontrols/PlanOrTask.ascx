<%@ Control Language="C#" AutoEventWireup="true" Inherits="Studio_Usercontrols_PlanOrTask" %>
<div id="hf" runat="server">
    <asp:Repeater ID="Repeater1" runat="server">
        <ItemTemplate><div><%# Eval("MT_TITLE") %> <%# Eval("MT_BEGIN_DT", "{0:yyyy-MM-dd}") %></div></ItemTemplate>
    </asp:Repeater>
</div>
