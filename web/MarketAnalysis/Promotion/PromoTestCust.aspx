<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Promotion_PromoTestCust" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_TestCustomers %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvCustList_RowDataBound" OnPageIndexChanging="gvCustList_PageIndexChanging">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_CustName %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' />
                        <asp:Label ID="lblCustKey" runat="server" Visible="false" Text='<%# Eval("CUST_KEY") %>' />
                        <asp:Label ID="lblCustType" runat="server" Visible="false" Text='<%# Eval("CUS_TYP_CD") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:Cust_Import_Col_CCM_NAME %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnContactManName" runat="server" Text='<%# Eval("CCM_NAME") %>' />
                        <asp:Label ID="lblContactManKey" runat="server" Visible="false" Text='<%# Eval("CCM_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" OnPageChanged="pagerItem_PageChanged" />
    </form>
</body>
</html>
