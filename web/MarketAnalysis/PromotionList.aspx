<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_PromotionList" %>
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
        <asp:HiddenField ID="hfIsSearch" runat="server" />
        <asp:HiddenField ID="hiddisplay" runat="server" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /><asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <div>
            <ky:KYButton ID="btnCreateUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnCreate_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvPromotionList" runat="server" AutoGenerateColumns="false" AllowSorting="true" Width="100%"
            OnRowDataBound="gvPromotionList_RowDataBound" OnSorting="gvPromotionList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hdfStatusCD" runat="server" Value='<%# Eval("PRO_STAT_CD") %>' />
                        <asp:HiddenField ID="hdfCustCount" runat="server" Value='<%# Eval("CUST_COUNT") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandArgument='<%# Eval("PRO_PROM_ID") %>' OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="PRO_PROM_NM">
                    <ItemTemplate><asp:LinkButton ID="lbtnPromotionName" runat="server" Text='<%# Eval("PRO_PROM_NM") %>' OnClick="lbtnPromotionName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PRO_STAT_NM" SortExpression="PRO_STAT_CD" />
                <asp:BoundField DataField="PRO_START_DT" SortExpression="PRO_START_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="PRO_END_DT" SortExpression="PRO_END_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnViewRelateCustomer" runat="server" Text='<%# Eval("CUST_COUNT") %>'></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnCreate" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnCreate_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="aspNetPagerPromotion" runat="server" OnPageChanged="aspNetPagerPromotion_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
