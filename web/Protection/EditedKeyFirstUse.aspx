<%@ Page Language="C#" AutoEventWireup="true" Inherits="Protection_EditedKeyFirstUse" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpName %>" /> <asp:TextBox ID="txtEmpolyeeName" runat="server" ReadOnly="true" />
    <asp:Button ID="btnSearchEmp" runat="server" Text="..." OnClick="btnSearchEmp_Click" />
    <asp:Label ID="lbMsg" runat="server" />
    <asp:Button ID="btnConfirm" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnConfirm_Click" />
    <asp:Button ID="btnCancel" runat="server" />
    <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" Visible="false" OnClick="btnClose_Click" />
    </form>
</body>
</html>
