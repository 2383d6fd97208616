<%@ Page Language="C#" AutoEventWireup="true" Inherits="Protection_EditedKeyRWPass" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:Literal runat="server" Text="<%$ Lang:Protection_ReadPwdHigh %>" /> <asp:TextBox ID="txtKeyReadPwdHeight" runat="server" MaxLength="8" />
    <asp:Literal runat="server" Text="<%$ Lang:Protection_ReadPwdLow %>" /> <asp:TextBox ID="txtKeyReadPwdLow" runat="server" MaxLength="8" />
    <asp:Literal runat="server" Text="<%$ Lang:Protection_WritePwdHigh %>" /> <asp:TextBox ID="txtKeyWritePwdHeight" runat="server" MaxLength="8" />
    <asp:Literal runat="server" Text="<%$ Lang:Protection_WritePwdLow %>" /> <asp:TextBox ID="txtKeyWritePwdLow" runat="server" MaxLength="8" />
    <asp:Label ID="lbMsg" runat="server" />
    <asp:Button ID="btnConfirm" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnConfirm_Click" />
    </form>
</body>
</html>
