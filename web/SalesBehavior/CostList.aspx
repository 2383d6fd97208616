<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_CostList" %>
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
        <ky:KYGridView ID="gvCostList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvCostList_RowDataBound" OnSorting="gvCostList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfCostItemSeq" runat="server" Value='<%# Eval("SCI_ID") %>' />
                        <asp:HiddenField ID="hfEmpNo" runat="server" Value='<%# Eval("SCS_EMP_NO") %>' />
                        <asp:Label ID="Fee_Status" runat="server" style="display:none" Text='<%# Eval("SCS_STATUS") %>' />
                        <asp:Label ID="Fee_AuditStatus" runat="server" style="display:none" Text='<%# Eval("SCS_AUDIT_STATUS") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="SCS_KEY">
                    <ItemTemplate><asp:LinkButton ID="CostNoLink" runat="server" Text='<%# Eval("SCS_KEY") %>' OnClick="CostNoLink_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCI_COSTS_DT" SortExpression="SCI_COSTS_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="CUS_NM_LINE" SortExpression="CUS_NM_LINE" />
                <asp:BoundField DataField="SCI_SC_NO" SortExpression="SCI_SC_NO" />
                <asp:BoundField DataField="SCI_COSTS_TYPE_NAME" SortExpression="SCI_COSTS_TYPE_NAME" />
                <asp:BoundField DataField="SCI_COSTS_AMT" SortExpression="SCI_COSTS_AMT" />
                <asp:BoundField DataField="SCI_REMARK" SortExpression="SCI_REMARK" />
                <asp:TemplateField SortExpression="SCS_STATUS">
                    <ItemTemplate>
                        <%# Eval("SCS_STATUS_NAME") %>
                        <asp:Label ID="lblStatusDesc" runat="server" Text='<%# Eval("SCS_AUDIT_STATUS_NAME") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pageItem" runat="server" OnPageChanged="pageItem_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
