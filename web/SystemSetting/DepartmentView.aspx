<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_DepartmentView" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><%= ObjectToString(DepatmentDataById.DeptNo) %></td><td><%= ObjectToString(DepatmentDataById.DeptName) %></td></tr>
        <tr><td colspan="2"><%= ObjectToString(DepatmentDataById.DeptDesc) %></td></tr>
    </table>
    <input type="button" id="btnModify" runat="server" value="<%$ Lang:修改 %>" />
    </form>
</body>
</html>
