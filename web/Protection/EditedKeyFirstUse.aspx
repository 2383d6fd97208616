<%@ Page Language="C#" AutoEventWireup="true" Inherits="Protection_EditedKeyFirstUse" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:TextBox ID="txtEmpolyeeName" runat="server" ReadOnly="true" />
    <asp:Button ID="btnSearchEmp" runat="server" Text="..." OnClick="btnSearchEmp_Click" />
    <asp:Label ID="lbMsg" runat="server" />
    <asp:Button ID="btnConfirm" runat="server" Text="确定" OnClick="btnConfirm_Click" />
    <asp:Button ID="btnCancel" runat="server" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" Visible="false" OnClick="btnClose_Click" />
    </form>
</body>
</html>
