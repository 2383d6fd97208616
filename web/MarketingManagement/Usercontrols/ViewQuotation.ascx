<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_ViewQuotation" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<asp:Label ID="lb_PurchaseRequisition" runat="server" />
<table>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuotationNo %>" /></td><td><asp:TextBox ID="txt_QuotNo" runat="server" ReadOnly="true" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_QuotationDate %>" /></td><td><asp:TextBox ID="txt_QuotCreateDt" runat="server" ReadOnly="true" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /></td><td><asp:TextBox ID="txt_QuotCreateBy" runat="server" ReadOnly="true" /></td>
    </tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustNo %>" /></td><td><asp:TextBox ID="txt_QuotCustKey" runat="server" ReadOnly="true" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /></td><td><asp:TextBox ID="txt_QuotCustName" runat="server" ReadOnly="true" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblTel %>" /></td><td><asp:TextBox ID="txt_QuotPhone" runat="server" ReadOnly="true" /></td>
    </tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Province %>" /></td><td><asp:TextBox ID="txt_QuotState" runat="server" ReadOnly="true" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_City %>" /></td><td><asp:TextBox ID="txt_QuotCity" runat="server" ReadOnly="true" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ZipCode %>" /></td><td><asp:TextBox ID="txt_QuotZip" runat="server" ReadOnly="true" /></td>
    </tr>
    <tr><td colspan="6"><div id="divAddr" runat="server"></div></td></tr>
    <tr><td colspan="6"><div id="divMemo" runat="server"></div></td></tr>
</table>
<asp:Label ID="Label1" runat="server" />
<asp:ImageButton ID="ibtn_Add" runat="server" Visible="false" />
<asp:ImageButton ID="ibtn_Del" runat="server" Visible="false" />
<asp:GridView ID="gv_Producets" runat="server" AutoGenerateColumns="false" AllowPaging="true">
    <PagerSettings Visible="false" />
    <Columns>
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
<cc1:AspNetPager ID="pagerNav" runat="server" OnPageChanged="pagerNav_PageChanged" />
<asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Total2 %>" /><asp:TextBox ID="txt_Total" runat="server" ReadOnly="true" />
<asp:Label ID="lbl_Money" runat="server" />
<uc1:EditInfo ID="EdInfo" runat="server" />
<asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Markup_PrintQuotation %>" />
<asp:Button ID="ibtn_Close" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
<asp:ImageButton ID="ibtn_Delete" runat="server" Visible="false" />
<asp:ImageButton ID="ibtn_Cancel" runat="server" Visible="false" />
