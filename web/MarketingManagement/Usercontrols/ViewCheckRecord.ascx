<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_ViewCheckRecord" %>
<fieldset id="fdRecord" runat="server">
    <legend id="ldrecord" runat="server"></legend>
    <asp:DataList ID="dlRecord" runat="server">
        <ItemTemplate><%# Eval("EMP_NAME") %> <%# Eval("ODCK_DT") %> <%# Eval("ODCK_PASS_FG") %> <%# Eval("ODCK_TEXT") %></ItemTemplate>
    </asp:DataList>
</fieldset>
