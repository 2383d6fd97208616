<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_MarketingList" %>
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
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /><asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <div>
            <ky:KYButton ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvList" runat="server" AutoGenerateColumns="false" AllowSorting="true" Width="100%"
            OnRowDataBound="gvList_RowDataBound" OnSorting="gvList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfApprover" runat="server" Value='<%# Eval("MKT_AUDI_EMP_NO") %>' />
                        <asp:HiddenField ID="hfStatus" runat="server" Value='<%# Eval("MKT_STATUS_CD") %>' />
                        <asp:HiddenField ID="hfAuditStatus" runat="server" Value='<%# Eval("MKT_AUDIT_STATUS") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="MKT_KEY">
                    <ItemTemplate><asp:LinkButton ID="lbtnKey" runat="server" Text='<%# Eval("MKT_KEY") %>' OnClick="lbtnKey_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MKT_NAME" SortExpression="MKT_NAME" />
                <asp:BoundField DataField="MKT_BEGIN_DATE" SortExpression="MKT_BEGIN_DATE" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="MKT_END_DATE" SortExpression="MKT_END_DATE" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="MKT_PRINCIPAL_NM" />
                <asp:BoundField DataField="MKT_STATUS_NM" SortExpression="MKT_STATUS_CD" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
