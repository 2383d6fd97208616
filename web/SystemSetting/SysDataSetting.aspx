<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SysDataSetting" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
