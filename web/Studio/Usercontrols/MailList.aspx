<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_Usercontrols_MailList" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="LoginResult" runat="server" />
        <input id="btnAdd" type="button" runat="server" value="<%$ Lang:新增 %>" />
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" />
    </form>
</body>
</html>
