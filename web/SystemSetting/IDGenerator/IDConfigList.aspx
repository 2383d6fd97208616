<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_IDGenerator_IDConfigList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="grList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnRowEditing="grList_RowEditing" OnRowCancelingEdit="grList_RowCancelingEdit" OnRowUpdating="grList_RowUpdating1">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_PrimaryKey %>">
                    <ItemTemplate><asp:Label ID="lblClass" runat="server" Text='<%# Eval("SAI_CLASS") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_Type %>">
                    <ItemTemplate><%# GetIDType(Eval("SAI_TYPE")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_Prefix %>">
                    <ItemTemplate><%# Eval("SAI_PRE") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtPre" runat="server" MaxLength="6" Text='<%# Eval("SAI_PRE") %>'></asp:TextBox></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_StartValue %>">
                    <ItemTemplate><%# Eval("SAI_SINCE") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtStart" runat="server" Text='<%# Eval("SAI_SINCE") %>'></asp:TextBox></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_GlideNumBitDigit %>">
                    <ItemTemplate><%# Eval("SAI_LONG") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtLong" runat="server" Text='<%# Eval("SAI_LONG") %>'></asp:TextBox></EditItemTemplate>
                </asp:TemplateField>
                <asp:CommandField HeaderText="<%$ Lang:Cust_Import_Import_Operate %>" ShowEditButton="true" EditText="<%$ Lang:COMMON_Button_Edit %>" UpdateText="<%$ Lang:COMMON_Button_Save %>" CancelText="<%$ Lang:COMMON_Button_Cancel %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" OnPageChanged="pagerItem_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
