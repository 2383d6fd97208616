<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Product_ProductSearch" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function ShowProd(url) { window.open(url, "", "width=760,height=530,resizable=yes,scrollbars=yes"); }
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ProductNO %>" /> <asp:TextBox ID="txtProdCD" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_ProductName %>" /> <asp:TextBox ID="txtProdName" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_ProductClass %>" /> <asp:DropDownList ID="ddlProdClass" runat="server"></asp:DropDownList>
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_UnitPrice %>" />&gt;= <asp:TextBox ID="txtProdPrice1" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_UnitPrice %>" />&lt;= <asp:TextBox ID="txtProdPrice2" runat="server"></asp:TextBox>
            <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        </div>
        <div>
            <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Markup_NewProductInformation %>" OnClick="btnAdd_Click" />
            <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
            <asp:Button ID="btnSelect" runat="server" Text="<%$ Lang:COMMON_Button_Select %>" OnClick="btnSelect_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        </div>
        <asp:GridView ID="gvProduct" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="gvProduct_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate>
                        <asp:CheckBox ID="chkSelectAll" runat="server" />
                    </HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSingleSelect" runat="server" />
                        <asp:Label ID="ProdCD" runat="server" Text='<%# Eval("PROD_PROD_CD") %>' style="display: none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_ProductNO %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnProdCD" runat="server" Text='<%# Eval("PROD_PROD_CD") %>' OnCommand="lbtnProdCD_Command"></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PROD_SHORT_DESC" HeaderText="<%$ Lang:SalesBehavior_ProductName %>" />
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_LABEL_ProductClass %>"><ItemTemplate><%# GetMutillanguage(Eval("PROD_CLASS").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="PROD_SPEC" HeaderText="<%$ Lang:MarketAnalysis_Specification %>" />
                <asp:BoundField DataField="PROD_UNIT_MEASURE" HeaderText="<%$ Lang:SalesBehavior_Unit %>" />
                <asp:BoundField DataField="PROD_UNIT_PRICE" HeaderText="<%$ Lang:SalesBehavior_NetPrice %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerProduct" runat="server" ShowCustomInfo="true" OnPageChanged="pagerProduct_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
