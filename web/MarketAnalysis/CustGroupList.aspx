<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_CustGroupList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_CustomerGroupName %>" /></td><td><asp:TextBox ID="txtCustGroupName" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateDT %>" /></td><td><ky:MinDate ID="dpkFrom" runat="server" /><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RangeTo %>" /><ky:MaxDate ID="dpkTo" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /></td>
                <td><input type="hidden" id="hdfCreateBy" /><asp:TextBox ID="txtCreateBy" runat="server"></asp:TextBox><asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" /></td>
                <td><ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" /></td>
            </tr>
        </table>
        <div>
            <ky:KYButton ID="btnCreateUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnCreate_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvCustGroupList" runat="server" AutoGenerateColumns="false" AllowSorting="true" Width="100%"
            OnRowDataBound="gvCustGroupList_RowDataBound" OnSorting="gvCustGroupList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hdfCustGroupUsedCount" runat="server" Value='<%# Eval("CG_CUST_GRP_USED_COUNT") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandArgument='<%# Eval("CG_CUST_GRP_KEY") %>' OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CG_GRP_DESC">
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerGroupName" runat="server" Text='<%# Eval("CG_GRP_DESC") %>' CommandArgument='<%# Eval("CG_CUST_GRP_KEY") %>' OnClick="lbtnCustomerGroupName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CG_CUST_GRP_CNT" SortExpression="CG_CUST_GRP_CNT" />
                <asp:BoundField DataField="CG_CREATE_DT" SortExpression="CG_CREATE_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="CREATEBY" />
                <asp:BoundField DataField="CG_LAST_MAINT_DT" SortExpression="CG_LAST_MAINT_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="LASTMAINBY" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnCreate" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnCreate_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pageCustomerGroup" runat="server" OnPageChanged="pageCustomerGroup_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
