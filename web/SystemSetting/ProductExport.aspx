<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ProductExport" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_lblProductNumber %>" /></td><td><asp:TextBox ID="txtProductNo" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_lblProductName %>" /></td><td><asp:TextBox ID="txtProductName" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Category %>" /></td><td><asp:DropDownList ID="ddlProType" runat="server"></asp:DropDownList></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_lblUnitPrice %>" /></td><td><asp:TextBox ID="txtStartPrice" runat="server"></asp:TextBox> - <asp:TextBox ID="txtEndPrice" runat="server"></asp:TextBox></td>
                <td><ky:KYButton ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" /></td>
            </tr>
        </table>
        <div><ky:KYButton ID="btnExportUp" runat="server" Text="<%$ Lang:COMMON_Button_ExportToExcel %>" OnClick="btnExportUp_Click" /></div>
        <ky:KYGridView ID="gvProduct" runat="server" AutoGenerateColumns="false" AllowSorting="true" Width="100%"
            OnRowDataBound="gvProduct_RowDataBound" OnSorting="gvProduct_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chbSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><ky:KYImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" Visible="false" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="PROD_PROD_NO">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnProNo" runat="server" Text='<%# Eval("PROD_PROD_NO") %>' OnClick="lbtnProNo_Click"></asp:LinkButton>
                        <asp:HiddenField ID="hfProNo" runat="server" Value='<%# Eval("PROD_PROD_NO") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PROD_NAME" SortExpression="PROD_NAME" />
                <asp:BoundField DataField="PROD_CLASS_NM" />
                <asp:BoundField DataField="PROD_SPEC" />
                <asp:BoundField DataField="PROD_UNIT_MEASURE" />
                <asp:BoundField DataField="PROD_UNIT_PRICE" SortExpression="PROD_UNIT_PRICE" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pageUser" runat="server" OnPageChanged="pageUser_PageChanged"></cc1:AspNetPager>
        <ky:KYButton ID="btnExport" runat="server" Text="<%$ Lang:COMMON_Button_ExportToExcel %>" OnClick="btnExport_Click" />
        <asp:HiddenField ID="hfWhere1" runat="server" />
        <asp:HiddenField ID="hfWhere" runat="server" />
        <asp:HiddenField ID="hfFdOrder" runat="server" />
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
    </form>
</body>
</html>
