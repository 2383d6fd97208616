<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Orders_SearcheQuotation" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuotationNo %>" /><asp:TextBox ID="txtQuotNo" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /><asp:TextBox ID="txtQuotCustName" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_StartTime %>" /><asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndTime %>" /><asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
        <asp:Button ID="btn_Searche" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btn_Searche_Click" />
        <asp:GridView ID="gvQuotation" runat="server" AutoGenerateColumns="false"><Columns>
<asp:BoundField DataField="QUOT_CUST_KEY" HeaderText="<%$ Lang:CustomerResource_CustNo %>" />
<asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_QuotationNo %>"><ItemTemplate><asp:LinkButton ID="lbtnQuot" runat="server" OnClick="lbtnQuot_Click" Text='<%# Eval("QUOT_NO") %>'></asp:LinkButton></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="QUOT_CUST_NAME" HeaderText="<%$ Lang:SalesBehavior_lblCustName %>" />
<asp:BoundField DataField="QUOT_CREATE_DT" HeaderText="<%$ Lang:Report_CreatedDate %>" />
<asp:BoundField DataField="QUOT_TOTAL" HeaderText="<%$ Lang:SalesBehavior_TotalAmount %>" />
</Columns></asp:GridView>
        <cc1:AspNetPager ID="pagerNav" runat="server" PageSize="10" OnPageChanged="pagerNav_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
