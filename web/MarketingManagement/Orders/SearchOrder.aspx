<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Orders_SearchOrder" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtOrderNumber" runat="server"></asp:TextBox>
        <asp:TextBox ID="txtCustomerName" runat="server"></asp:TextBox>
        <asp:DropDownList ID="drpOrderStatus" runat="server"></asp:DropDownList>
        <asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
        <asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCreate" runat="server" Text="Create" OnClick="btnCreate_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="Print" />
        <asp:HyperLink ID="linkCheck" runat="server" NavigateUrl="~/MarketingManagement/Orders/CheckOrderList.aspx">CheckOrderList</asp:HyperLink>
        <asp:HyperLink ID="linkApprov" runat="server" NavigateUrl="~/MarketingManagement/Orders/AudiOrderList.aspx">AudiOrderList</asp:HyperLink>
        <table><tr><td id="tdbg" runat="server">
        <asp:GridView ID="gvOrder" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvOrder_RowDataBound"><Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" OnClick="ibtnEdit_Click" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="ODMT_NO"><ItemTemplate><asp:LinkButton ID="lkViewOrder" runat="server" OnClick="lkViewOrder_Click" Text='<%# Eval("ODMT_NO") %>'></asp:LinkButton></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="ODMT_CUST_NAME" HeaderText="ODMT_CUST_NAME" />
<asp:BoundField DataField="EMP_NAME" HeaderText="EMP_NAME" />
<asp:BoundField DataField="CDE_CODE_DESCR" HeaderText="CDE_CODE_DESCR" />
<asp:BoundField DataField="ODMT_TOTAL" HeaderText="ODMT_TOTAL" />
<asp:BoundField DataField="ODMT_CREATE_DT" HeaderText="ODMT_CREATE_DT" />
<asp:BoundField DataField="ODMT_CHECKED" HeaderText="ODMT_CHECKED" />
<asp:BoundField DataField="ODMT_STATUS" HeaderText="ODMT_STATUS" />
<asp:BoundField DataField="ODMT_COMPLETE" HeaderText="ODMT_COMPLETE" />
</Columns></asp:GridView>
        </td></tr></table>
        <cc1:AspNetPager ID="anpLink" runat="server" PageSize="10" OnPageChanged="anpLink_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
