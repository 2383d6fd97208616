<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_BusinessGrid" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <input id="hdnLoad" runat="server" type="hidden" />
        <ky:KYlabel ID="lblBusinessInfo" runat="server" Lankey="DD"></ky:KYlabel>
        <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <ky:KYButton ID="btnBusinessMore" runat="server" Text="<%$ Lang:COMMON_Button_More %>" OnClick="btnBusinessMore_Click" />
        <ky:KYGridView ID="gvBusinessInfo" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvBusinessInfo_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("SO_ORDER_NO") %>' OnClick="lbtnCustomerName_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SO_ORDER_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField>
                    <ItemTemplate><%# GetMutillanguage("SalesBehavior_OrderStatus_" + Eval("SO_ORDER_STATUS")) %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
    </form>
</body>
</html>
