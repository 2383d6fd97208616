<%@ Page Language="C#" MasterPageFile="~/CustomerResource/CustomerManage/CustomerHeadOne.Master" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_SalesInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /><asp:TextBox ID="txtStartDate" runat="server" />
    <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /><asp:TextBox ID="txtEndDate" runat="server" />
    <asp:Button ID="btnSearch" Text="<%$ Lang:COMMON_Button_Query %>" runat="server" OnClick="btnSearch_Click" />
    <asp:GridView ID="gvOrder" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvOrder_RowDataBound">
        <Columns>
            <asp:BoundField DataField="ODMT_CREATE_DT" HeaderText="<%$ Lang:COMMON_Markup_OrderDate %>" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="EMP_NAME" HeaderText="<%$ Lang:COMMON_EditInfo_CreateBy %>" />
            <asp:BoundField DataField="ODMT_NO" HeaderText="<%$ Lang:COMMON_Markup_OrderNo %>" />
            <asp:BoundField DataField="ODMT_TOTAL" HeaderText="<%$ Lang:SalesBehavior_Amount %>" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="CDE_CODE_DESCR" HeaderText="<%$ Lang:SalesBehavior_Status %>" />
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="anpLink" runat="server" PageSize="10" OnPageChanged="anpLink_PageChanged" />
    <asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /><asp:TextBox ID="TotalStartDate" runat="server" />
    <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /><asp:TextBox ID="TotalEndDate" runat="server" />
    <asp:Button ID="btnTotal" Text="<%$ Lang:COMMON_Button_Query %>" runat="server" OnClick="btnTotal_Click" />
    <asp:GridView ID="gvTotal" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="10" PagerSettings-Visible="false" />
    <cc1:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged" />
</asp:Content>
