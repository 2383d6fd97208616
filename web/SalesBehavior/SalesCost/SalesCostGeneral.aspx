<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesCost_SalesCostGeneral" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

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
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Salesman %>" /></td>
                <td><input type="text" id="iptSaleMan" runat="server" readonly="readonly" /><asp:TextBox ID="hidSaleManNo" runat="server" style="display: none"></asp:TextBox>
                    <asp:ImageButton ID="imgSaleManSel" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSaleManSel_Click" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RelatedCustomers %>" /></td>
                <td><input type="text" id="iptCustName" runat="server" readonly="readonly" /><input type="hidden" id="iptHidCustNo" runat="server" />
                    <asp:ImageButton ID="imgCustSel" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" OnClick="imgCustSel_Click" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeeTpye %>" /></td><td><asp:DropDownList ID="ddlCostType" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_LowestCostAmount %>" /></td><td><asp:TextBox ID="txtCostMoney1" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_HighestCostAmount %>" /></td><td><asp:TextBox ID="txtCostMoney2" runat="server"></asp:TextBox></td>
                <td colspan="2"><div id="div_Money" runat="server" visible="false"></div></td>
            </tr>
            <tr id="trMore">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndedFrom %>" /></td><td><input type="text" id="iptDate1" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndedUntil %>" /></td><td><input type="text" id="iptDate2" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_WrittenOff %>" /></td>
                <td><asp:RadioButtonList ID="rblCheck" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="-1" Selected="True" Text="<%$ Lang:全部 %>"></asp:ListItem>
                        <asp:ListItem Value="0" Text="<%$ Lang:未核销 %>"></asp:ListItem>
                        <asp:ListItem Value="1" Text="<%$ Lang:已核销 %>"></asp:ListItem>
                    </asp:RadioButtonList></td>
            </tr>
        </table>
        <input type="hidden" id="hidValue" runat="server" value="none" />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Clear %>" OnClick="btnCancel_Click" />
        <input type="button" id="btnMore" runat="server" value="<%$ Lang:COMMON_Button_More %>" />
        <div>
            <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Markup_NewSalesCost %>" OnClick="btnAdd_Click" />
            <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        </div>
        <asp:GridView ID="gvSalesCost" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="gvSalesCost_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_FeeNO %>">
                    <ItemTemplate>
                        <asp:HyperLink ID="hlCost" runat="server" NavigateUrl='<%# "ShowSalesCost.aspx?id=" + Eval("SCS_KEY") %>'><asp:Label ID="ItemKey" runat="server" Text='<%# Eval("SCS_KEY") %>'></asp:Label></asp:HyperLink>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCS_COSTS_DT" HeaderText="<%$ Lang:COMMON_Markup_CostDate %>" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="SCS_TOTAL_AMT" HeaderText="<%$ Lang:COMMON_LABEL_CostAmount %>" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="StatusValue" HeaderText="<%$ Lang:COMMON_Markup_CostStatus %>" />
                <asp:BoundField DataField="EMP_NAME" HeaderText="<%$ Lang:COMMON_Markup_SpendingEmployee %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="AspNetPager1" runat="server" ShowCustomInfo="true" OnPageChanged="AspNetPager1_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
