<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_VenditionExpenditureSearche" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<table>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeeTpye %>" /></td><td><asp:TextBox ID="txt_SCS_COSTS_TYPE_CD" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Salesman %>" /></td><td><asp:TextBox ID="txt_SCS_EMP_NO" runat="server" /></td>
    </tr>
</table>
<asp:Button ID="btn_Searche" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btn_Searche_Click" />
<asp:Button ID="btn_New" runat="server" Text="<%$ Lang:新建 %>" OnClick="btn_New_Click" />
<asp:GridView ID="gv_Order" runat="server" AutoGenerateColumns="false" AllowPaging="true"
    OnRowDataBound="gv_Order_RowDataBound" OnRowCommand="gv_Order_RowCommand">
    <PagerSettings Visible="false" />
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><asp:CheckBox ID="chkSelectAll" runat="server" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField>
            <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandName="eEdit" /></ItemTemplate>
        </asp:TemplateField>
        <asp:HyperLinkField DataTextField="QUOT_NO" />
    </Columns>
</asp:GridView>
<cc1:AspNetPager ID="pagerNav" runat="server" ShowCustomInfo="true" />
