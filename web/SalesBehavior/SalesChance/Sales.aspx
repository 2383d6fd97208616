<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesChance_Sales" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:XSJH %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustNo %>" /></td><td><asp:TextBox ID="txtCustomerNumber" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustomer" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:TextBox ID="txtLinkman" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:TextBox ID="txtPhone" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblAddr %>" /></td><td><asp:TextBox ID="txtAddress" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunitySubject %>" /></td><td><asp:TextBox ID="txtTheme" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_SalesStage %>" /></td><td><asp:DropDownList ID="drpPhase" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunityDescription %>" /></td><td><asp:TextBox ID="txtDescript" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CreatedTime %>" /></td>
                <td><input id="txtBeginDate" type="text" runat="server" /> - <input id="txtEndDate" type="text" runat="server" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCreate" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnCreate_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click1" />
        <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        <asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnRowDataBound="gvResult_RowDataBound" OnRowCommand="gvResult_RowCommand">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandName="EditBind" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_OpportunityNo %>" DataField="SRF_NO" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_OpportunitySubject %>" DataField="SRF_SUBJECT" />
                <asp:BoundField HeaderText="<%$ Lang:CustomerService_CustName %>" DataField="CUS_NM_LINE" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_Owner %>" DataField="emp_name" />
                <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_Intention %>" DataField="CUST_INTENT" />
                <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_EstdAmount %>" DataField="SRF_VALUE_AMT" DataFormatString="{0:0.00}" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_Probability %>" DataField="PROB_PERCENT" />
                <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_Status %>" DataField="STATUS" />
                <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_SalesStage %>" DataField="srf_phase" />
                <asp:BoundField HeaderText="<%$ Lang:CustomerResource_CreatedTime %>" DataField="SRF_CREATE_DT" DataFormatString="{0:yyyy-MM-dd}" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerNav" runat="server" ShowCustomInfo="true" OnPageChanged="pagerNav_PageChanged" />
    </form>
</body>
</html>
