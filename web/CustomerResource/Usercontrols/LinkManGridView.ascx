<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_LinkManGridView" %>
<asp:GridView ID="gvLink" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvLink_RowDataBound">
    <Columns>
        <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
            <ItemTemplate>
                <asp:CheckBox ID="chkSelect" runat="server" />
                <asp:HiddenField ID="HiddenField1" runat="server" Value='<%# Eval("CCM_KEY") %>' />
            </ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
            <ItemTemplate>
                <asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="ibtnEdit_Click" />
            </ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_ContactName %>">
            <ItemTemplate>
                <asp:Label ID="lbName" runat="server" Text='<%# Eval("CCM_NAME") %>'></asp:Label>
            </ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="<%$ Lang:客户 %>">
            <ItemTemplate>
                <asp:HyperLink ID="HyperLinkCust" runat="server"></asp:HyperLink>
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
