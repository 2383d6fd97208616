<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_QuotationSearche" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/PageFunctions.js") %>'></script>
<script type="text/javascript" src='<%= ResolveUrl("~/Javascripts/calendar.js") %>'></script>
<table>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuotationNo %>" /></td><td><asp:TextBox ID="txt_QuotNo" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txt_QuotCustName" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuotationStartDate %>" /></td><td><asp:TextBox ID="txt_QUOT_START_DT" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuotationEndDate %>" /></td><td><asp:TextBox ID="txt_QUOT_END_DT" runat="server" /></td>
    </tr>
</table>
<asp:Button ID="btn_Searche" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btn_Searche_Click" />
<asp:Button ID="btn_Clear" runat="server" Text="<%$ Lang:COMMON_Button_Clear %>" OnClick="btn_Clear_Click" />
<asp:Button ID="btn_New" runat="server" Text="<%$ Lang:新建 %>" OnClick="btn_New_Click" />
<asp:Button ID="btn_Del" runat="server" Text="<%$ Lang:删除 %>" OnClick="btn_Del_Click" />
<input id="btnPrint" type="button" value="<%$ Lang:COMMON_Button_Print %>" runat="server" />
<asp:GridView ID="gv_Quotation" runat="server" AutoGenerateColumns="false" AllowPaging="true"
    OnRowDataBound="gv_Quotation_RowDataBound" OnRowCommand="gv_Quotation_RowCommand">
    <PagerSettings Visible="false" />
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><asp:CheckBox ID="cbAlterItemAll" runat="server" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="cbAlterItem" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField>
            <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandName="eEdit" /></ItemTemplate>
        </asp:TemplateField>
        <asp:HyperLinkField HeaderText="<%$ Lang:SalesBehavior_QuotationNo %>" DataTextField="QUOT_NO" />
        <asp:BoundField HeaderText="<%$ Lang:CustomerService_CustName %>" DataField="QUOT_CUST_NAME" />
        <asp:BoundField DataField="QUOT_PHONE" />
        <asp:BoundField DataField="QUOT_CREATE_DT" DataFormatString="{0:d}" />
    </Columns>
</asp:GridView>
<cc1:AspNetPager ID="pagerNav" runat="server" ShowCustomInfo="true" OnPageChanged="pagerNav_PageChanged" />
