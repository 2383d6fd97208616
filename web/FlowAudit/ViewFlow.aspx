<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlowAudit_ViewFlow" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_Flow %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYGridView ID="gvFlow" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="gvFlow_Sorting" OnRowDataBound="gvFlow_RowDataBound">
            <Columns>
                <asp:TemplateField SortExpression="FLOW_NAME">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnTitle" runat="server" Text='<%# Eval("FLOW_NAME") %>'></asp:LinkButton>
                        <asp:HiddenField ID="hfCCKey" runat="server" Value='<%# Eval("FLOW_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="FLOW_TYP_NM" SortExpression="FLOW_TYP_CD" />
                <asp:BoundField DataField="FLOW_CREATOR_NM" SortExpression="FLOW_CREATE_BY" />
                <asp:BoundField DataField="FLOW_CREATE_DT" SortExpression="FLOW_CREATE_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="FLOW_REMARK" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
    </form>
</body>
</html>
