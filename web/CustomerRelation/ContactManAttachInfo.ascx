<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerRelation_ContactManAttachInfo" %>
<asp:GridView ID="gvOther" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="CUS_NM_LINE" />
        <asp:BoundField DataField="CUS_PHONE_NO" />
        <asp:BoundField DataField="CUS_ADDR_LINE1" />
        <asp:BoundField DataField="CCM_DEPT" />
        <asp:BoundField DataField="CCM_DUTY" />
        <asp:BoundField DataField="WHENCCM_CHIEFLY" />
    </Columns>
</asp:GridView>
