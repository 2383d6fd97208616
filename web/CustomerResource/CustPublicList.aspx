<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustPublicList" %>
<%@ Register Src="~/Usercontrols/GeneralSearchControl.ascx" TagName="GeneralSearchControl" TagPrefix="uc1" %>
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
        <asp:HiddenField ID="hfModuleID" runat="server" />
        <asp:HiddenField ID="hfload" runat="server" />
        <asp:HiddenField ID="hfFdOrder" runat="server" />
        <asp:HiddenField ID="hfViewType" runat="server" />
        <asp:HiddenField ID="hfWhere" runat="server" />
        <asp:HiddenField ID="hfIsSearch" runat="server" />
        <asp:HiddenField ID="hiddisplay" runat="server" />
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <div>
            <asp:Button ID="btnAllocToYourselfUp" runat="server" Text="<%$ Lang:COMMON_Markup_AssignToMyself %>" OnClick="btnAllocToYourself_Click" />
        </div>
        <asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnInit="gvCustList_Init" OnRowDataBound="gvCustList_RowDataBound" OnSorting="gvCustList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CUST_KEY") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' CommandArgument='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustomerName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_HOME_URL">
                    <ItemTemplate><asp:HyperLink ID="hlHomeUrl" runat="server" Target="_blank" Text='<%# Eval("CUS_HOME_URL") %>' NavigateUrl='<%# GetUrl(Eval("CUS_HOME_URL")) %>'></asp:HyperLink></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnAllocToYourself" runat="server" Text="<%$ Lang:COMMON_Markup_AssignToMyself %>" OnClick="btnAllocToYourself_Click" />
            <asp:Button ID="btnNewCust" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNewCust_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pageCustomer" runat="server" OnPageChanged="pageCustomer_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
