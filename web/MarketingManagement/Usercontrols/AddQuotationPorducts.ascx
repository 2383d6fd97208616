<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_AddQuotationPorducts" %>
<script type="text/javascript">
    // 服务器输出的产品查询脚本 (编号框离开时 GetProductData 填名称、单价、单位) 以 $('id') 取栏位
    function $(id) { return document.getElementById(id); }
</script>
<table>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ProductNO %>" /></td><td><asp:TextBox ID="txt_QUIT_SKNO" runat="server"></asp:TextBox>
        <asp:ImageButton ID="ibtn_Searche" ImageUrl="~/images/search.gif" runat="server" AlternateText="<%$ Lang:COMMON_Button_FindProduct %>" OnClick="ibtn_Searche_Click" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ProductName %>" /></td><td><asp:TextBox ID="txt_QUIT_SKNAME" runat="server"></asp:TextBox></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProductUnit %>" /></td><td><asp:TextBox ID="txt_QUIT_UNIT" runat="server"></asp:TextBox>
        <asp:DropDownList ID="ddl_QUIT_UNIT" runat="server" style="display: none"></asp:DropDownList></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProductQuantity %>" /></td><td><asp:TextBox ID="txt_QUIT_QTY" runat="server"></asp:TextBox></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProductPrice %>" /></td><td><asp:TextBox ID="txt_QUIT_PRICE" runat="server"></asp:TextBox></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_PayMethod %>" /></td><td><asp:DropDownList ID="ddl_QUIT_PAYMODE" runat="server"></asp:DropDownList></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_PayCondition %>" /></td><td><asp:DropDownList ID="ddl_QUIT_PAYTERM" runat="server"></asp:DropDownList></td></tr>
</table>
<asp:Button ID="btn_Save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btn_Save_Click" />
<asp:Button ID="btn_Cancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btn_Cancel_Click" />
