<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_CustAlertsList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CustAlert %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvCustAlerts" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvCustAlerts_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /><asp:Label ID="CAL_KEY" runat="server" Visible="false" Text='<%# Eval("CAL_KEY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.gif" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Image ID="imgShow" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CAL_ALER_TYP_CD" />
                <asp:BoundField DataField="CAL_ALER_IND" />
                <asp:BoundField DataField="CAL_ALER_EXPLAIN" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerCustAlerts" runat="server" PageSize="10" OnPageChanged="pagerCustAlerts_PageChanged"></cc1:AspNetPager>
        <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" />
        <asp:Button ID="btnCancel" runat="server" />
    </form>
</body>
</html>
