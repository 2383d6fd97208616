<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ChangePassword" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserID %>" /></td><td><asp:TextBox ID="txtUserID" runat="server" ReadOnly="true" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_OldPassword %>" /></td><td><asp:TextBox ID="txtOldPassword" runat="server" TextMode="Password" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_NewPassword %>" /></td><td><asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ConfirmPassword %>" /></td><td><asp:TextBox ID="txtConfirmNewPassword" runat="server" TextMode="Password" /></td></tr>
    </table>
    <asp:HiddenField ID="oldPwd" runat="server" />
    <asp:HiddenField ID="newPwd" runat="server" />
    <asp:Label ID="lblMsg" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    <asp:Button ID="btnClose" runat="server" />
    </form>
</body>
</html>
