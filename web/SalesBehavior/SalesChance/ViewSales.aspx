<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesChance_ViewSales" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>销售机会</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>机会编号</td><td><asp:Label ID="lblChanceNum" runat="server" /></td></tr>
            <tr><td>机会主题</td><td><asp:Label ID="lblTheme" runat="server" /></td></tr>
            <tr><td>客户名称</td><td><asp:Label ID="lblCustomer" runat="server" /></td></tr>
            <tr><td>联系人</td><td><asp:Label ID="lblLinkMan" runat="server" /></td></tr>
            <tr><td>联系电话</td><td><asp:Label ID="lblTel" runat="server" /></td></tr>
            <tr><td>地址</td><td><asp:Label ID="lblAddress" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblType" runat="server" /></td><td><asp:Label ID="lblForm" runat="server" /></td></tr>
            <tr><td>所属人</td><td><asp:Label ID="lblEmployee" runat="server" /> <asp:Button ID="btnAssign" runat="server" Text="<%$ Lang:ZP %>" OnClick="btnAssign_Click" /></td></tr>
            <tr><td>客户意向</td><td><asp:Label ID="lblWill" runat="server" /></td></tr>
            <tr><td>机会描述</td><td><asp:Label ID="lblDescription" runat="server" /></td></tr>
            <tr><td>重要级别</td><td><asp:Label ID="lblImportent" runat="server" /></td></tr>
            <tr><td>预计金额</td><td><asp:Label ID="lblValue" runat="server" /></td></tr>
            <tr><td>可能性</td><td><asp:Label ID="lblPersent" runat="server" /> %</td></tr>
            <tr><td>销售阶段</td><td><asp:Label ID="lblPhase" runat="server" /></td></tr>
        </table>
        <uc1:EditInfo ID="EditInfo1" runat="server" />
    </form>
</body>
</html>
