<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_Bulletin_ShowBullentin" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblTitle" runat="server" />
        <asp:Label ID="lblIssueInfo" runat="server" />
        <asp:Label ID="lblNameList" runat="server" />
        <asp:Label ID="lblContent" runat="server" />
        <asp:Panel ID="pnlLeaveDay" runat="server" Visible="False"><asp:Label ID="lblLeaveDay" runat="server" /></asp:Panel>
    </form>
</body>
</html>
