<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SelectOrder" %>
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
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /><asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <ky:KYGridView ID="gvorder" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvorder_RowDataBound" OnSorting="gvorder_Sorting">
            <Columns>
                <asp:TemplateField SortExpression="SO_ORDER_NO">
                    <ItemTemplate><asp:LinkButton ID="LinkOrderNo" runat="server" Text='<%# Eval("SO_ORDER_NO") %>' OnClick="LinkOrderNo_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SO_ORDER_DT" SortExpression="SO_ORDER_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="CUS_NM_LINE" SortExpression="CUS_NM_LINE" />
                <asp:BoundField DataField="OrderStatus_lanKey" SortExpression="SO_ORDER_STATUS" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
