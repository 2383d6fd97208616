<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesCost_AddSalesCost" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:XSFY %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeeNO %>" /></td><td><input type="text" id="txtCostNo" runat="server" readonly="readonly" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CostDate %>" /></td><td><input type="text" id="iptDate" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Salesman %>" /></td>
                <td><input type="text" id="iptSalesManName" runat="server" readonly="readonly" /><input type="hidden" id="iptHidSalesManNo" runat="server" />
                    <asp:ImageButton ID="ibtnSaleManSel" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="ibtnSaleManSel_Click" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Total2 %>" /></td><td><input type="text" id="iptTotalMoney" runat="server" readonly="readonly" /></td>
            </tr>
        </table>
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:客户 %>" /></td>
                <td><asp:DropDownList ID="ddlCustomer" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustomer_SelectedIndexChanged"></asp:DropDownList>
                    <asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /><input type="text" id="txtCustName" runat="server" readonly="readonly" /><input type="hidden" id="iptCustNo" runat="server" />
                    <asp:ImageButton ID="ibtnCustSel" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" OnClick="ibtnCustSel_Click" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:XSJH %>" /></td>
                <td><asp:DropDownList ID="ddlSalewChance" runat="server"></asp:DropDownList><input type="hidden" id="iptSalesChance" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeeTpye %>" /></td><td><asp:DropDownList ID="ddlCostType" runat="server"></asp:DropDownList></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_CostAmount %>" /></td><td><asp:TextBox ID="txtCostDetail" runat="server"></asp:TextBox><asp:RequiredFieldValidator ID="reqCostDetail" runat="server" ControlToValidate="txtCostDetail" ErrorMessage="*" ValidationGroup="item" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CostContent %>" /></td><td colspan="3"><asp:TextBox ID="txtCostContent" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnCostItemSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnCostItemSave_Click" ValidationGroup="item" />
        <asp:Button ID="btnCostItemDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnCostItemDelete_Click" />
        <asp:GridView ID="gvSalesItem" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="gvSalesItem_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:Label ID="ItemKey" runat="server" Text='<%# Eval("SCI_ID") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:客户 %>">
                    <ItemTemplate>
                        <%# GetCustNameByCustKey(Eval("SCS_CUST_KEY")) %>
                        <asp:TextBox ID="gvtxtCustNo" runat="server" Text='<%# Eval("SCS_CUST_KEY") %>' Visible="false"></asp:TextBox>
                        <asp:Label ID="lbSaleChance" runat="server" Text='<%# Eval("SCS_REFF_KEY") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCS_REFF_KEY" HeaderText="<%$ Lang:XSJH %>" />
                <asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_FeeTpye %>">
                    <ItemTemplate>
                        <%# GetDictionaryNameByNo(Eval("SCI_COSTS_TYPE_CD"), "costType") %>
                        <asp:TextBox ID="gvtxtCostType" runat="server" Text='<%# Eval("SCI_COSTS_TYPE_CD") %>' Visible="false"></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_LABEL_CostAmount %>">
                    <ItemTemplate>
                        <asp:TextBox ID="gvtxtCostMoney" runat="server" Text='<%# Eval("SCI_COSTS_AMT", "{0:0.00}") %>' ReadOnly="true"></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_CostContent %>">
                    <ItemTemplate>
                        <asp:TextBox ID="gvtxtCostContent" runat="server" Text='<%# Eval("SCI_COSTS_CONTENT") %>' ReadOnly="true"></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="AspNetPager1" runat="server" ShowCustomInfo="true" OnPageChanged="AspNetPager1_PageChanged"></cc1:AspNetPager>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnCheck" runat="server" Text="<%$ Lang:COMMON_Markup_WriteOff %>" OnClick="btnCheck_Click" />
        <uc1:EditInfo ID="EditInfo" runat="server" />
    </form>
</body>
</html>
