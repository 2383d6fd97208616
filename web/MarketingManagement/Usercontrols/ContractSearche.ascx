<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_ContractSearche" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/PageFunctions.js") %>'></script>
<script type="text/javascript" src='<%= ResolveUrl("~/Javascripts/calendar.js") %>'></script>
<table>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContractNo %>" /></td><td><asp:TextBox ID="txt_SC_NO" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ContractSubject %>" /></td><td><asp:TextBox ID="txt_SC_CONT_NAME" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txt_CUS_NM_LINE" runat="server" />
            <asp:ImageButton ID="btn_CustSearche" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" runat="server" OnClick="btn_CustSearche_Click1" /></td>
    </tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SignedBy %>" /></td><td><asp:TextBox ID="txt_SC_SIGNED_EMP_NAME" runat="server" />
            <asp:ImageButton ID="imgSelectSigner" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" runat="server" OnClick="btn_SelectSigner_Click1" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_EffectDT %>" /></td><td><asp:TextBox ID="txt_SC_CONT_EFFE_DT" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SigningDate %>" /></td><td><asp:TextBox ID="txt_SC_SIGNED_DT" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_OrderNo %>" /></td><td><asp:TextBox ID="txt_SC_ORDER_NO" runat="server" />
            <asp:ImageButton ID="btn_OrderSearche" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_Button_Select %>" runat="server" OnClick="btn_OrderSearche_Click" /></td>
    </tr>
</table>
<asp:Button ID="btn_Searche" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btn_Searche_Click" />
<asp:Button ID="btnClear" runat="server" Text="<%$ Lang:COMMON_Button_Clear %>" OnClick="btn_Clear_Click" />
<asp:Button ID="btn_New" runat="server" Text="<%$ Lang:新建 %>" OnClick="btn_New_Click" />
<asp:Button ID="btn_Del" runat="server" Text="<%$ Lang:删除 %>" OnClick="btn_Del_Click" />
<input id="btnPrint" type="button" value="<%$ Lang:COMMON_Button_Print %>" runat="server" />
<asp:GridView ID="gv_Contract" runat="server" AutoGenerateColumns="false" AllowPaging="true"
    OnRowDataBound="gv_Contract_RowDataBound" OnRowCommand="gv_Contract_RowCommand">
    <PagerSettings Visible="false" />
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><asp:CheckBox ID="cbAlterItemAll" runat="server" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="cbAlterItem" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField>
            <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandName="eEdit" /></ItemTemplate>
        </asp:TemplateField>
        <asp:HyperLinkField HeaderText="<%$ Lang:COMMON_Markup_ContractNo %>" DataTextField="SC_NO" />
        <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_ContractSubject %>" DataField="SC_CONT_NAME" />
        <asp:BoundField HeaderText="<%$ Lang:CustomerService_CustName %>" DataField="CUS_NM_LINE" />
        <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_SignedBy %>" DataField="emp_name" />
        <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_SigningDate %>" DataField="SC_SIGNED_DT" DataFormatString="{0:d}" />
        <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_EffectDT %>" DataField="SC_CONT_EFFE_DT" DataFormatString="{0:d}" />
        <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_OrderNo %>" DataField="SC_ORDER_NO" />
        <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_ContractStatus %>" DataField="ScContStatusCdDescription" />
    </Columns>
</asp:GridView>
<cc1:AspNetPager ID="pagerNav" runat="server" ShowCustomInfo="true" OnPageChanged="pagerNav_PageChanged" />
