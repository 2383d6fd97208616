<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_FieldSet" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:GridView ID="gvDontShow" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvDontShow_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="lblID" runat="server" Text='<%# Eval("FS_ID") %>' Visible="false" /><asp:Label ID="lblRes" runat="server" Text='<%# Eval("FS_RES") %>' Visible="false" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><asp:Label ID="lblName" runat="server" Text='<%# Eval("FS_NAME") %>' /><asp:LinkButton ID="lbtnName" runat="server" Text='<%# Eval("FS_NAME") %>' OnClick="lbtnName_Click" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnRight" runat="server" Text="&gt;&gt;" OnClick="btnRight_Click" />
    <asp:Button ID="btnLeft" runat="server" Text="&lt;&lt;" OnClick="btnLeft_Click" />
    <asp:GridView ID="gvShow" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvShow_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="lblID" runat="server" Text='<%# Eval("FS_ID") %>' Visible="false" /><asp:Label ID="lblRes" runat="server" Text='<%# Eval("FS_RES") %>' Visible="false" /><asp:Label ID="lblShown" runat="server" Text='<%# Eval("FS_SHOWN") %>' Visible="false" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><asp:Label ID="lblName" runat="server" Text='<%# Eval("FS_NAME") %>' /><asp:LinkButton ID="lbtnName" runat="server" Text='<%# Eval("FS_NAME") %>' OnClick="lbtnName_Click" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
