<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_QuotationPorducts" %>
<%@ Register Src="~/MarketingManagement/Usercontrols/AddQuotationPorducts.ascx" TagName="AddQuotationPorducts" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<asp:Panel ID="MastSheet" runat="server">
    <asp:Button ID="btn_Add" runat="server" Text="<%$ Lang:COMMON_Markup_Add2 %>" OnClick="btn_Add_Click" />
    <asp:Button ID="btn_Del" runat="server" Text="<%$ Lang:删除 %>" OnClick="btn_Del_Click" />
    <asp:GridView ID="gv_Producets" runat="server" AutoGenerateColumns="false" AllowPaging="true">
        <PagerSettings Visible="false" />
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
            <asp:BoundField DataField="QUIT_SEQ" />
            <asp:BoundField DataField="QUIT_SKNO" HeaderText="<%$ Lang:SalesBehavior_ProductNO %>" />
            <asp:BoundField DataField="QUIT_SKNAME" HeaderText="<%$ Lang:SalesBehavior_ProductName %>" />
            <asp:BoundField DataField="QUIT_UNIT" HeaderText="<%$ Lang:COMMON_Markup_ProductUnit %>" />
            <asp:BoundField DataField="QUIT_QTY" HeaderText="<%$ Lang:COMMON_Markup_ProductQuantity %>" />
            <asp:BoundField DataField="QUIT_PRICE" HeaderText="<%$ Lang:COMMON_Markup_ProductPrice %>" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="付款方式" HeaderText="<%$ Lang:SalesBehavior_PayMethod %>" />
            <asp:BoundField DataField="付款条件" HeaderText="<%$ Lang:SalesBehavior_PayCondition %>" />
            <asp:BoundField DataField="QUIT_STOT" DataFormatString="{0:0.00}" />
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="pagerNav" runat="server" ShowCustomInfo="true" OnPageChanged="pagerNav_PageChanged"></cc1:AspNetPager>
    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Total2 %>" /><asp:TextBox ID="txt_Total" runat="server" ReadOnly="true"></asp:TextBox>
    <asp:Label ID="lbl_Money" runat="server"></asp:Label>
</asp:Panel>
<asp:Panel ID="DetailEdit" runat="server" Visible="false">
    <uc1:AddQuotationPorducts ID="AddQuotationPorducts1" runat="server" />
</asp:Panel>
