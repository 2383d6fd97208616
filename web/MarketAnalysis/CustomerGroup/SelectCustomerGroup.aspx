<%@ Page Language="C#" AutoEventWireup="true" Inherits="SelectCustomerGroup" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_CustomerGroupName %>" /></td><td><asp:TextBox ID="txtCustGroupName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_CondField %>" /></td><td><asp:DropDownList ID="ddlConds" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_CreateDate %>" /></td><td><asp:TextBox ID="txtBeginTime" runat="server"></asp:TextBox> - <asp:TextBox ID="txtEndTime" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_CreateUser %>" /></td><td><asp:TextBox ID="txtCreateBy" runat="server"></asp:TextBox>
                <asp:HiddenField ID="hfCreateBy" runat="server" />
                <asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="ibtnSearch_Click" /></td></tr>
        </table>
        <asp:Button ID="btnQuery" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnQuery_Click" />
        <asp:GridView ID="gvCustGroupList" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" AllowSorting="True"
            PagerSettings-Visible="False" OnRowDataBound="gvCustGroupList_RowDataBound" OnPageIndexChanging="gvCustGroupList_PageIndexChanging" OnSorting="gvCustGroupList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkHeader" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_No %>">
                    <ItemTemplate><asp:Label ID="lblKey" runat="server" Text='<%# Eval("CG_CUST_GRP_KEY") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CG_GRP_DESC" SortExpression="CG_GRP_DESC" HeaderText="<%$ Lang:MarketAnalysis_CustomerGroupName %>" />
                <asp:BoundField DataField="CG_CUST_GRP_CNT" SortExpression="CG_CUST_GRP_CNT" HeaderText="<%$ Lang:MarketAnalysis_CustomerCount %>" />
                <asp:BoundField DataField="CG_CREATE_DT" SortExpression="CG_CREATE_DT" HeaderText="<%$ Lang:MarketAnalysis_CreateDate %>" />
                <asp:BoundField DataField="CREATEBY" SortExpression="CREATEBY" HeaderText="<%$ Lang:MarketAnalysis_CreateUser %>" />
                <asp:BoundField DataField="CG_LAST_MAINT_DT" SortExpression="CG_LAST_MAINT_DT" HeaderText="<%$ Lang:COMMON_EditInfo_EditDT %>" />
                <asp:BoundField DataField="LASTMAINBY" SortExpression="LASTMAINBY" HeaderText="<%$ Lang:COMMON_EditInfo_EditBy %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerCustGroup" runat="server" OnPageChanged="pagerCustGroup_PageChanged"></cc1:AspNetPager>
        <asp:Button ID="btnSelected" runat="server" Text="<%$ Lang:COMMON_Button_Select %>" OnClick="btnSelected_Click" />
        <asp:Button ID="btnOk" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOk_Click" />
    </form>
</body>
</html>
