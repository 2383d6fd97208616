<%@ Page Language="C#" AutoEventWireup="true" Inherits="Protection_KeyList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:Button ID="btnEditKey" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>" OnClick="btnEditKey_Click" />
    <asp:Button ID="btnEnable" runat="server" Text="<%$ Lang:COMMON_Button_Key_Enable %>" OnClientClick="return confirm(EnableConfrimMessage);" OnClick="btnEnable_Click" />
    <asp:Button ID="btnDisable" runat="server" Text="<%$ Lang:COMMON_Markup_Disable %>" OnClientClick="return confirm(DisableConfrimMessage);" OnClick="btnDisable_Click" />
    <asp:GridView ID="gvKeyList" runat="server" AutoGenerateColumns="false" DataKeyNames="IdHeight,IdLow">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="cbKeySelected" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><%# Eval("IdHeight") %><%# Eval("IdLow") %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="UserEmployeeName" />
            <asp:CheckBoxField DataField="IsActive" />
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="pageUser" runat="server" ShowCustomInfo="true" OnPageChanged="pageUser_PageChanged" />
    </form>
</body>
</html>
