<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_AddQuotationPorducts" %>
<table>
    <tr><td>产品编号</td><td><asp:TextBox ID="txt_QUIT_SKNO" runat="server"></asp:TextBox>
        <asp:ImageButton ID="ibtn_Searche" runat="server" AlternateText="查找产品" OnClick="ibtn_Searche_Click" /></td></tr>
    <tr><td>产品名称</td><td><asp:TextBox ID="txt_QUIT_SKNAME" runat="server"></asp:TextBox></td></tr>
    <tr><td>产品单位</td><td><asp:TextBox ID="txt_QUIT_UNIT" runat="server"></asp:TextBox>
        <asp:DropDownList ID="ddl_QUIT_UNIT" runat="server" style="display: none"></asp:DropDownList></td></tr>
    <tr><td>产品数量</td><td><asp:TextBox ID="txt_QUIT_QTY" runat="server"></asp:TextBox></td></tr>
    <tr><td>产品价格</td><td><asp:TextBox ID="txt_QUIT_PRICE" runat="server"></asp:TextBox></td></tr>
    <tr><td>付款方式</td><td><asp:DropDownList ID="ddl_QUIT_PAYMODE" runat="server"></asp:DropDownList></td></tr>
    <tr><td>付款条件</td><td><asp:DropDownList ID="ddl_QUIT_PAYTERM" runat="server"></asp:DropDownList></td></tr>
</table>
<asp:Button ID="btn_Save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btn_Save_Click" />
<asp:Button ID="btn_Cancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btn_Cancel_Click" />
