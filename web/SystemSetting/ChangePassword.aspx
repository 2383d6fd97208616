<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ChangePassword" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:TextBox ID="txtUserID" runat="server" ReadOnly="true" />
    <asp:TextBox ID="txtOldPassword" runat="server" TextMode="Password" />
    <asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" />
    <asp:TextBox ID="txtConfirmNewPassword" runat="server" TextMode="Password" />
    <asp:HiddenField ID="oldPwd" runat="server" />
    <asp:HiddenField ID="newPwd" runat="server" />
    <asp:Label ID="lblMsg" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    <asp:Button ID="btnClose" runat="server" />
    </form>
</body>
</html>
