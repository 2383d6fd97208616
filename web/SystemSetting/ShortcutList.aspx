<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ShortcutList" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // 快捷菜单改动后重载框架的左栏 (Default.aspx 的 left：LeftPanelPage.aspx)，新的快捷菜单即显示在那里
        function refreshLeft() { parent.frames['left'].location.reload(); }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:GridView ID="gvNotShow" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="lblMenuID" runat="server" Text='<%# Eval("MENU_ID") %>' Visible="false" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="MENU_TEXT" />
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnRight" runat="server" Text="&gt;&gt;" OnClick="btnRight_Click" />
    <asp:Button ID="btnLeft" runat="server" Text="&lt;&lt;" OnClick="btnLeft_Click" />
    <asp:GridView ID="gvShow" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="lblMenuID" runat="server" Text='<%# Eval("MENU_ID") %>' Visible="false" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="MENU_TEXT" />
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
