<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_DeleteLog" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Image ID="imgWarn" runat="server" ImageUrl="~/images/Warn.gif" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_DeleteLogReq %>" /></td><td><asp:TextBox ID="txtFlagDT" runat="server" /></td></tr>
            <tr><td><asp:Button ID="btnDeleteLog" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDeleteLog_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
