<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_MoreQuotationList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYGridView ID="gvBusinessInfo" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvBusinessInfo_RowDataBound">
            <Columns>
                <asp:TemplateField />
                <asp:TemplateField />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("QUOT_NO") %>' OnClick="lbtnCustomerName_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="QUOT_DATE" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="STATUS_DESC" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
