<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_MyPlanOrTask_PlanOrTaskDetail" %>


<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Label ID="lblTheme" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblStartDate" runat="server" /></td><td><asp:Label ID="lblEndDate" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblState" runat="server" /></td><td><asp:Label ID="lblPriority" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblResponseMen" runat="server" /></td></tr>
            <tr><td id="tdContent" runat="server"></td></tr>
            <tr><td id="tdMemo" runat="server"></td></tr>
        </table>
    </form>
</body>
</html>
