<%@ Page Language="C#" AutoEventWireup="true" Inherits="UI.CustomerResource_CustomerManage_CustOtherNameList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title>客户其它名称</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvCustOtherName" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvCustOtherName_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                    <ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /><asp:Label ID="CN_KEY" runat="server" Visible="false" Text='<%# Eval("CN_KEY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" ImageUrl="~/images/edit.gif" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_Type %>">
                    <ItemTemplate><asp:Label ID="lblNameType" runat="server" Text='<%# Eval("CUS_NM_TYP") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CN_CUS_NAME_LINE" HeaderText="<%$ Lang:CustomerResource_CustName %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerCustOtherName" runat="server" PageSize="10" OnPageChanged="pagerCustOtherName_PageChanged"></cc1:AspNetPager>
        <asp:Button ID="btnAdd" Text="<%$ Lang:新建 %>" runat="server" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDel_Click" />
        <asp:Button ID="btnCancel" Text="<%$ Lang:COMMON_Button_Close %>" runat="server" />
    </form>
</body>
</html>
