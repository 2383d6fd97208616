<%@ Control Language="C#" AutoEventWireup="true" Inherits="Studio_Usercontrols_Bulletin" %>
<div id="hf" runat="server">
    <asp:DataList ID="dlsAffiche" runat="server">
        <ItemTemplate><span title='<%# Eval("MA_TITLE") %>'><%# ShowTitle(Eval("MA_TITLE"), 15) %></span> <%# Eval("MA_ISSUE_DT", "{0:yyyy-MM-dd}") %></ItemTemplate>
    </asp:DataList>
</div>
