<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SysParaSetting" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:GridView ID="gvSysSetting" runat="server" AutoGenerateColumns="false" DataKeyNames="SY_NO" AllowPaging="true" PageSize="10">
        <PagerSettings Visible="false" />
        <Columns>
            <asp:BoundField DataField="SY_NO" ReadOnly="true" HeaderText="<%$ Lang:CustomerService_No %>" />
            <asp:BoundField DataField="SY_MEMO" ReadOnly="true" HeaderText="<%$ Lang:SystemSetting_ParameterDescription %>" />
            <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_Value %>">
                <ItemTemplate><asp:Label ID="lblParmValue" runat="server" Text='<%# Eval("SY_VALUE") %>' /></ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtParmValue" runat="server" Text='<%# Eval("SY_VALUE") %>' />
                    <asp:Label ID="lblType1" runat="server" Text='<%# Eval("SY_TYPE") %>' />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                <EditItemTemplate>
                    <asp:ImageButton ID="iibtnSave" runat="server" ImageUrl="~/Images/save.gif" AlternateText="<%$ Lang:COMMON_Button_Save %>" OnClick="iibtnSave_Click" />
                    <asp:ImageButton ID="ibtnCancel" runat="server" ImageUrl="~/Images/cancel.gif" AlternateText="<%$ Lang:COMMON_Button_Cancel %>" OnClick="ibtnCancel_Click" />
                </EditItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
    </form>
</body>
</html>
