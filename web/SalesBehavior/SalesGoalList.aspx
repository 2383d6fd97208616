<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesGoalList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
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
            <ky:KYlabel ID="lblYear" runat="server" Lankey="SalesBehavior_Year" />
            <asp:TextBox ID="txtGoalYear" runat="server" />
            <ky:KYlabel ID="lblYearTips" runat="server" />
            <ky:KYButton ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
        </div>
        <div>
            <ky:KYButton ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvSalesGoal" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvSalesGoal_RowDataBound" OnSorting="gvTargetAndPlan_Sorting">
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
                        <asp:HiddenField ID="hdnEmp" runat="server" Value='<%# Eval("SGO_EMP_NO") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="EMP_NAME">
                    <ItemTemplate><asp:LinkButton ID="lk" runat="server" Text='<%# Eval("EMP_NAME") %>' OnClick="lk_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SGO_GOAL_YEAR" SortExpression="SGO_GOAL_YEAR" />
                <asp:BoundField DataField="TARGET_AMT" SortExpression="TARGET_AMT" />
                <asp:BoundField DataField="COMPLETED_AMT" SortExpression="COMPLETED_AMT" />
                <asp:BoundField DataField="UNCOMPLETED_AMT" SortExpression="UNCOMPLETED_AMT" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pageUser" runat="server" OnPageChanged="pageUser_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
