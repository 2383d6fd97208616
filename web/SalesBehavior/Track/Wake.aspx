<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Track_Wake" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>消息提醒</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>客户名称</td><td><asp:Label ID="labCustName" runat="server" /></td></tr>
            <tr><td>预约时间</td><td><asp:Label ID="labTrackDate" runat="server" /></td></tr>
            <tr><td>接触主题</td><td><asp:Label ID="labTrackTitle" runat="server" /></td></tr>
            <tr><td>接触方式</td><td><asp:Label ID="labTrackType" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnCreate" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnCreate_Click" />
    </form>
</body>
</html>
