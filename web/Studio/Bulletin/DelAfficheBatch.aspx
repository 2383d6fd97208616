<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_Bulletin_DelAfficheBatch" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:Studio_ValidUntil %>" /> <input type="text" id="iptDate" runat="server" />
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
    </form>
</body>
</html>
