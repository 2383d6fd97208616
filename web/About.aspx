<%@ Page Language="C#" AutoEventWireup="true" Inherits="About" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblMsg" runat="server" />
        <asp:Panel ID="pOnlineVer" runat="server"></asp:Panel>
        <asp:Panel ID="pFree" runat="server"></asp:Panel>
        <asp:Button ID="btnApply" runat="server" OnClick="btnApply_Click" />
        <asp:Label ID="lblExpiry" runat="server" />
        <asp:Label ID="lblExpiryTo" runat="server" />
        <asp:Panel ID="pServerVer" runat="server"></asp:Panel>
        <asp:Panel ID="pRegistered" runat="server"></asp:Panel>
        <asp:Panel ID="pUnregister" runat="server"></asp:Panel>
        <asp:Button ID="btnRegister" runat="server" OnClick="btnRegister_Click" />
        <asp:Label ID="lblCompanyName" runat="server" />
        <asp:Label ID="lblUserCount" runat="server" />
        <asp:Button ID="btnReRegister" runat="server" />
        <asp:Button ID="btnUnRegister" runat="server" OnClick="btnUnRegister_Click" />
        <asp:Label ID="lblLimitUser" runat="server" />
        <asp:Label ID="lblVer" runat="server" />
        <KY:KYlabel ID="lblProdName" runat="server" />
    </form>
</body>
</html>
