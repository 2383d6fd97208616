<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserInformation" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function UpdateSucceed() { }
        function UpdateBaseSucceed() { }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Label ID="labEmployeeID" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="labEmployeeName" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:电话 %>" /></td><td><asp:TextBox ID="txtTelephone" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Ext %>" /></td><td><asp:TextBox ID="txtTelephoneExt" runat="server"></asp:TextBox> <asp:Label ID="labExtError" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="labDepartment" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="labJob" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblAddr %>" /></td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="labUserName" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="labRole" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_OldPassword %>" /></td><td><asp:TextBox ID="txtOldPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_NewPassword %>" /></td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ConfirmPassword %>" /></td><td><asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password"></asp:TextBox> <asp:Label ID="labError" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Markup_SaveUserInformation %>" OnClick="btnSave_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
