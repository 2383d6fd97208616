<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_UserManage_UserInfo" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserID %>" /></td><td><asp:TextBox ID="txtUserID" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Password %>" /></td><td><asp:TextBox ID="txtPassWord" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpName %>" /></td><td><asp:TextBox ID="txtEmployeeName" runat="server" ReadOnly="true"></asp:TextBox> <input id="htmlbtnFind" runat="server" type="button" value="..." /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserGroup %>" /></td><td><asp:DropDownList ID="drpRole" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Status %>" /></td><td><asp:DropDownList ID="drpState" runat="server"></asp:DropDownList></td></tr>
        </table>
        <asp:Button ID="btnCreate" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnCreate_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnUpdate_Click" />
    </form>
</body>
</html>
