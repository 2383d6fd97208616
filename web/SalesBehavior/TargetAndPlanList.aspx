<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_TargetAndPlanList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfLoad" runat="server" Value="0" />
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" value="0" />
        <div>
            <ky:KYlabel ID="lblemployee" runat="server" Lankey="SalesBehavior_lblemployee" />
            <asp:TextBox ID="txtemployee" runat="server" />
            <ky:KYImageButton ID="SearchBtn" runat="server" ImageUrl="~/images/search.gif" OnClientClick="return false;" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" />
            <ky:KYlabel ID="lblTaskType" runat="server" Lankey="SalesBehavior_TaskType" />
            <asp:DropDownList ID="drpTaskType" runat="server" />
            <ky:KYlabel ID="KYlabel1" runat="server" Lankey="SalesBehavior_Remark" />
            <asp:TextBox ID="txtRemarks" runat="server" />
            <ky:KYButton ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
            <ky:KYButton ID="btnClear" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" OnClientClick="this.form.reset();return false;" />
        </div>
        <div>
            <ky:KYButton ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvTargetAndPlan" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvTargetAndPlan_RowDataBound" OnSorting="gvTargetAndPlan_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'SelCheck');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="SelCheck" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><ky:KYImageButton ID="KYImageButton1" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="KYImageButton1_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="keylable" runat="server" style="display:none" Text='<%# Eval("SGO_KEY") %>' />
                        <asp:Label ID="TargetTotal" runat="server" style="display:none" Text='<%# Eval("TargetTotal") %>' />
                        <asp:Label ID="SGO_TRAN_AMT" runat="server" style="display:none" Text='<%# Eval("SGO_TRAN_AMT") %>' />
                        <asp:Label ID="SGO_GOAL_TYP_CD" runat="server" style="display:none" Text='<%# Eval("SGO_GOAL_TYP_CD") %>' />
                        <asp:HiddenField ID="hfEmpNo" runat="server" Value='<%# Eval("SGO_EMP_NO") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="EMP_NAME">
                    <ItemTemplate><asp:LinkButton ID="lk" runat="server" Text='<%# Eval("EMP_NAME") %>' OnClick="lk_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="cde_code_descr" SortExpression="SGO_GOAL_TYP_CD" />
                <asp:BoundField DataField="SGO_START_DT" SortExpression="SGO_START_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="SGO_END_DT" SortExpression="SGO_END_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="SGO_CALL_CNT" SortExpression="SGO_CALL_CNT" />
                <asp:BoundField DataField="COMPLETE" SortExpression="COMPLETE" />
                <asp:BoundField DataField="UNCOMPLETE" SortExpression="UNCOMPLETE" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
            <ky:KYButton ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" OnClientClick="window.print();return false;" />
        </div>
        <cc1:AspNetPager ID="pageUser" runat="server" OnPageChanged="pageUser_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
