<%@ Page Language="C#" AutoEventWireup="true" Inherits="Protection_EditedKeyNotFirstUse" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:Label ID="lbMsg" runat="server" />
    <asp:Button ID="btnUnBind" runat="server" Text="<%$ Lang:COMMON_Markup_Unbind %>" OnClick="btnUnBind_Click" />
    </form>
</body>
</html>
