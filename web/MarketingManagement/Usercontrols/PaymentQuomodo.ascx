<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_PaymentQuomodo" %>
<%@ Register Src="~/MarketingManagement/Usercontrols/AddPaymentQuomodo.ascx" TagName="AddPaymentQuomodo" TagPrefix="uc1" %>
<asp:Panel ID="MastSheet" runat="server">
    <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Markup_AddPaymentTerm %>" OnClick="btnAdd_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
    <asp:GridView ID="gv_Payment" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:TemplateField>
                <HeaderTemplate>
                    <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAll_CheckedChanged" />
                </HeaderTemplate>
                <ItemTemplate>
                    <asp:CheckBox ID="chkSelect" runat="server" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="ibtnEdit_Click" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="SCP_SEQ" />
            <asp:BoundField DataField="SCP_PAY_PERC" HeaderText="<%$ Lang:COMMON_Markup_PaymentPercentage %>" />
            <asp:BoundField DataField="SCP_PAY_AMT" HeaderText="<%$ Lang:SalesBehavior_PayAcount %>" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="SCP_PAY_DT" HeaderText="<%$ Lang:SalesBehavior_PayDate %>" DataFormatString="{0:yyyy-MM-dd}" />
        </Columns>
    </asp:GridView>
</asp:Panel>
<asp:Panel ID="DetailEdit" runat="server" Visible="false">
    <uc1:AddPaymentQuomodo ID="AddPaymentQuomodo1" runat="server" />
</asp:Panel>
