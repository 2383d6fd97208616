<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_RelateActivityList" %>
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
        <asp:HiddenField ID="hfLoad" runat="server" />
        <asp:HiddenField ID="hfIsSearch" runat="server" />
        <input id="hiddisplay" runat="server" type="hidden" />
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
        <ky:KYGridView ID="gvActivity" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvActivity_RowDataBound" OnSorting="gvActivity_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfActCusKey" runat="server" Value='<%# Eval("ACT_CUS_KEY") %>' />
                        <asp:HiddenField ID="hfCustRel" runat="server" Value='<%# Eval("CUST_REL") %>' />
                        <asp:HiddenField ID="hfProcesser" runat="server" Value='<%# Eval("ACT_ASSIGN_TO") %>' />
                        <asp:HiddenField ID="hfEmpRel" runat="server" Value='<%# Eval("EMP_REL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="btnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ACT_TYPE_DESC" SortExpression="ACT_TYPE_DESC" />
                <asp:TemplateField SortExpression="ACT_KEY">
                    <ItemTemplate><asp:LinkButton ID="lnkActKey" runat="server" Text='<%# Eval("ACT_KEY") %>' OnClick="lnkActKey_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ACT_SUBJECT" SortExpression="ACT_SUBJECT" />
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustomerName_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ACT_RELATE_MODULE_DESC" SortExpression="ACT_RELATE_MODULE_DESC" />
                <asp:BoundField DataField="ACT_STATUS_DESC" SortExpression="ACT_STATUS_DESC" />
                <asp:BoundField DataField="ACT_PLAN_START_DT" SortExpression="ACT_PLAN_START_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="ACT_PLAN_END_DT" SortExpression="ACT_PLAN_END_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="ACT_REAL_START_DT" SortExpression="ACT_REAL_START_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="ACT_REAL_END_DT" SortExpression="ACT_REAL_END_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="ACT_CREATE_DT" SortExpression="ACT_CREATE_DT" DataFormatString="{0:yyyy-MM-dd}" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pageItem" runat="server" OnPageChanged="pageUser_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
