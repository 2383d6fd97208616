<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerRelation_ContactManRelateCust" %>
<asp:Button ID="btnAddCustRel" runat="server" />
<asp:Button ID="Button1" runat="server" OnClick="Button1_Click" />
<asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="CUST_KEY" OnPageIndexChanging="gvCustList_PageIndexChanging">
    <Columns>
        <asp:BoundField DataField="CUS_NM_LINE" />
        <asp:TemplateField>
            <ItemTemplate><%# GetCustomerType(Convert.ToString(Eval("CUS_TYP_CD"))) %></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="CUS_PHONE_NO" />
        <asp:BoundField DataField="CUS_ADDR_LINE1" />
        <asp:BoundField DataField="CCM_DEPT" />
        <asp:BoundField DataField="CCM_DUTY" />
        <asp:BoundField DataField="WHENCCM_CHIEFLY" />
    </Columns>
</asp:GridView>
