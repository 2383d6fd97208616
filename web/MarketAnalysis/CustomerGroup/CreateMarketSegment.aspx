<%@ Page Language="C#" AutoEventWireup="true" Inherits="CreateMarketSegment" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Menu ID="menuNav" runat="server" Orientation="Horizontal" OnMenuItemClick="menuNav_MenuItemClick">
            <Items>
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_LogicExpression %>" Value="0"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:COMMON_Button_Save %>" Value="1"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:客户 %>" Value="2"></asp:MenuItem>
            </Items>
        </asp:Menu>
        <asp:MultiView ID="mvMain" runat="server">
            <asp:View ID="vExpression" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Menu_LogicExpression %>" /><asp:ListBox ID="lstExpression" runat="server" AutoPostBack="True" OnSelectedIndexChanged="lstExpression_SelectedIndexChanged"></asp:ListBox>
        <asp:Button ID="btnAddExpression" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAddExpression_Click" />
        <asp:Button ID="btnUpdateExpression" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdateExpression_Click" />
        <asp:Button ID="btnRemoveExpression" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnRemoveExpression_Click" />
        <asp:Button ID="btnLogicAnd" runat="server" Text="<%$ Lang:MarketAnalysis_AND %>" OnClick="btnLogicAnd_Click" />
        <asp:Button ID="btnLogicOr" runat="server" Text="<%$ Lang:MarketAnalysis_OR %>" OnClick="btnLogicOr_Click" />
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SQLStatement %>" /><asp:TextBox ID="txtSQL" runat="server" TextMode="MultiLine" ReadOnly="True"></asp:TextBox>
            </asp:View>
            <asp:View ID="vSave" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_CustomerGroupName %>" /><asp:TextBox ID="txtCustGrpDesc" runat="server"></asp:TextBox>
        <asp:Button ID="btnCount" runat="server" Text="<%$ Lang:COMMON_LABEL_Count %>" OnClick="btnCount_Click" />
        <asp:Button ID="btnExcute" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnExcute_Click" />
            </asp:View>
            <asp:View ID="vCust" runat="server">
        <asp:Label ID="lblCount" runat="server"></asp:Label>
        <asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" PagerSettings-Visible="False"
            OnRowDataBound="gvCustList_RowDataBound" OnPageIndexChanging="gvCustList_PageIndexChanging">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_CustNo %>">
                    <ItemTemplate><asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CUST_KEY") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_CustName %>">
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>'></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_CustType %>">
                    <ItemTemplate><asp:Label ID="lblCustType" runat="server" Text='<%# Eval("CUS_TYP_CD").ToString() == "1" ? Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguage("COMMON_List_Individual") : Eval("CUS_TYP_CD").ToString() == "2" ? Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguage("COMMON_List_NonIndividual") : "" %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" OnPageChanged="pagerItem_PageChanged"></cc1:AspNetPager>
            </asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
