<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Track_TrackManager" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_FollowUpContact %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:TextBox ID="txtLinkMan" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactPhone %>" /></td><td><asp:TextBox ID="txtLinkTel" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerAddress %>" /></td><td><asp:TextBox ID="txtAddress" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Owner %>" /></td><td><asp:TextBox ID="txtEmployeeName" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ActualContactFrom %>" /></td><td><input id="txtStartData" type="text" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ActualContactUntil %>" /></td><td><input id="txtEndData" type="text" runat="server" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCreate" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnCreate_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        <asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="false"
            OnRowDataBound="gvResult_RowDataBound" OnRowCommand="gvResult_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandName="EditBind" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:CustomerService_CustName %>" DataField="cus_nm_line" />
                <asp:BoundField HeaderText="<%$ Lang:Cust_Import_Col_CCM_NAME %>" DataField="ccm_name" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ContactPhone %>" DataField="ccm_tel" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ContactSubject %>" DataField="SL_LEAD_TITLE" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_AppointmentTime %>" DataField="SL_SCHE_DT" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ActualContactTime %>" DataField="SL_RESULT_DT" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ContactResult %>" DataField="SL_RESULT_CD" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_Owner %>" DataField="emp_name" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ContactNo %>" DataField="sl_key" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerNav" runat="server" ShowCustomInfo="true" OnPageChanged="pagerNav_PageChanged" />
    </form>
</body>
</html>
