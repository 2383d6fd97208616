<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_DepartmentEdit" %>
<html>
<head runat="server">
    <title></title>
    <base target="_self" />
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><asp:TextBox ID="txtDeptNo" runat="server" /></td><td><asp:TextBox ID="txtDeptName" runat="server" /></td></tr>
        <tr><td><asp:TextBox ID="txtCreateBy" runat="server" /></td><td><asp:TextBox ID="txtCreateDt" runat="server" /></td></tr>
        <tr><td><asp:TextBox ID="txtModiBy" runat="server" /></td><td><asp:TextBox ID="txtModiDt" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:TextBox ID="txtDesc" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    </form>
</body>
</html>
