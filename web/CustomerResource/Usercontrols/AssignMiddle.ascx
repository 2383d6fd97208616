<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_AssignMiddle" %>
<asp:GridView ID="gvCustomer" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="CUS_NM_LINE" HeaderText="<%$ Lang:CustomerResource_CustName %>" />
        <asp:BoundField DataField="custType" HeaderText="<%$ Lang:CustomerResource_CustType %>" />
        <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_Contact %>"><ItemTemplate><%# GetLinkManByCustomer(Convert.ToString(Eval("CUST_KEY"))) %></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="CUS_PHONE_NO" HeaderText="<%$ Lang:CustomerResource_TelNo %>" />
        <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_Owner %>"><ItemTemplate><%# GetEmployeeName(Convert.ToString(Eval("CUS_EMP_ID"))) %></ItemTemplate></asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtEmployee" runat="server" ReadOnly="true" />
<asp:HiddenField ID="txtEmpId" runat="server" />
<asp:ImageButton ID="ibtnSearchEmp" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" runat="server" OnClick="ibtnSearchEmp_Click" />
<asp:Button ID="btnOk" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOk_Click" />
<asp:Button ID="btnReturn" runat="server" Text="<%$ Lang:COMMON_Button_Return %>" />
