<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketSegmentProfile" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_CustomerGroupName %>" /><asp:TextBox ID="txtCustGrpDesc" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Menu_LogicExpression %>" /><asp:TextBox ID="txtExpression" runat="server" TextMode="MultiLine" ReadOnly="True"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SQLStatement %>" /><asp:TextBox ID="txtSQL" runat="server" TextMode="MultiLine" ReadOnly="True"></asp:TextBox>
        <uc1:EditInfo ID="EdInfo" runat="server" />
        <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnCount" runat="server" Text="<%$ Lang:COMMON_LABEL_Count %>" OnClick="btnCount_Click" />
        <asp:Label ID="lblCount" runat="server"></asp:Label>
        <asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" PagerSettings-Visible="False"
            OnRowDataBound="gvCustList_RowDataBound">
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
                <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_Contact %>">
                    <ItemTemplate><asp:Label ID="lblContactManKey" runat="server" Visible="False" Text='<%# Eval("CCM_KEY") %>'></asp:Label><asp:LinkButton ID="lbtnContactManName" runat="server" Text='<%# Eval("CCM_NAME") %>'></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" OnPageChanged="pagerItem_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
