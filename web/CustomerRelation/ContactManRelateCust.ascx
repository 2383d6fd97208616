<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerRelation_ContactManRelateCust" %>
<asp:Button ID="btnAddCustRel" Text="<%$ Lang:COMMON_Button_Add %>" runat="server" />
<asp:Button ID="Button1" Text="<%$ Lang:LoginPage_Refresh %>" runat="server" OnClick="Button1_Click" />
<asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="CUST_KEY" OnPageIndexChanging="gvCustList_PageIndexChanging">
    <Columns>
        <asp:BoundField DataField="CUS_NM_LINE" HeaderText="<%$ Lang:CustomerResource_CustName %>" />
        <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_CustType %>">
            <ItemTemplate><%# GetCustomerType(Convert.ToString(Eval("CUS_TYP_CD"))) %></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="CUS_PHONE_NO" HeaderText="<%$ Lang:CustomerResource_TelNo %>" />
        <asp:BoundField DataField="CUS_ADDR_LINE1" HeaderText="<%$ Lang:CustomerResource_Address %>" />
        <asp:BoundField DataField="CCM_DEPT" HeaderText="<%$ Lang:部门 %>" />
        <asp:BoundField DataField="CCM_DUTY" HeaderText="<%$ Lang:CustomerResource_Post %>" />
        <asp:BoundField DataField="WHENCCM_CHIEFLY" HeaderText="<%$ Lang:COMMON_Markup_MainContact %>" />
    </Columns>
</asp:GridView>
