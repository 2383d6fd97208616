<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerRelation_ContactManAttachInfo" %>
<asp:GridView ID="gvOther" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="CUS_NM_LINE" HeaderText="<%$ Lang:CustomerResource_CustName %>" />
        <asp:BoundField DataField="CUS_PHONE_NO" HeaderText="<%$ Lang:CustomerResource_TelNo %>" />
        <asp:BoundField DataField="CUS_ADDR_LINE1" HeaderText="<%$ Lang:CustomerResource_Address %>" />
        <asp:BoundField DataField="CCM_DEPT" HeaderText="<%$ Lang:部门 %>" />
        <asp:BoundField DataField="CCM_DUTY" HeaderText="<%$ Lang:CustomerResource_Post %>" />
        <asp:BoundField DataField="WHENCCM_CHIEFLY" HeaderText="<%$ Lang:COMMON_Markup_MainContact %>" />
    </Columns>
</asp:GridView>
