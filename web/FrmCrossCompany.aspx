<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRM_Login" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // 找回密码的链接 (lnkResetUrl)：在新窗口打开 web.config 的 ResetPasswordURL
        function openwindow(url, name, width, height) {
            window.open(url, name, 'width=' + width + ',height=' + height);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:FrmCrossCompany_AccessIndexOrEmail %>" /> <asp:TextBox ID="txtAccessIndexOrEmail" runat="server" />
        <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserID %>" /> <asp:TextBox ID="txtUser" runat="server" />
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Password %>" /> <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:Literal runat="server" Text="<%$ Lang:LoginPage_Login_ValidCode %>" /> <input id="txtCode" runat="server" type="text" />
        <asp:HiddenField ID="hdfCurrentLangKey" runat="server" />
        <asp:Button ID="btnLogin" runat="server" Text="<%$ Lang:LoginPage_Button_Login %>" OnClick="btnLogin_Click" />
        <asp:Label ID="lblMsg" runat="server" />
        <a id="lnkReg" runat="server"></a>
        <a id="lnkResetUrl" runat="server"></a>
    </form>
</body>
</html>
