<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesCost_ShowSalesCost" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:XSFY %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_FeeNO %>" /></td><td id="tdCostNo" runat="server"></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CostDate %>" /></td><td id="tdDate" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Salesman %>" /></td><td id="tdSalesManName" runat="server"></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Total2 %>" /></td><td id="tdTotalMoney" runat="server"></td></tr>
        </table>
        <asp:GridView ID="gvSalesItem" runat="server" AutoGenerateColumns="false" AllowPaging="true">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:客户 %>">
                    <ItemTemplate><%# GetCustNameByCustKey(Eval("SCS_CUST_KEY")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCS_REFF_KEY" HeaderText="<%$ Lang:XSJH %>" />
                <asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_FeeTpye %>">
                    <ItemTemplate><%# GetDictionaryNameByNo(Eval("SCI_COSTS_TYPE_CD"), "costType") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCI_COSTS_AMT" HeaderText="<%$ Lang:COMMON_LABEL_CostAmount %>" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="SCI_COSTS_CONTENT" HeaderText="<%$ Lang:COMMON_Markup_CostContent %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="AspNetPager1" runat="server" ShowCustomInfo="true" OnPageChanged="AspNetPager1_PageChanged"></cc1:AspNetPager>
        <uc1:EditInfo ID="EditInfo" runat="server" />
    </form>
</body>
</html>
