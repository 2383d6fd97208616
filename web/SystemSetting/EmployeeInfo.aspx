<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmployeeInfo" %>
<%@ Register Src="~/Usercontrols/department.ascx" TagName="department" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server">
            <asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <asp:Button ID="btnEditKey" runat="server" Visible="false" />
        <asp:Button ID="btnBindKey" runat="server" Visible="false" />
        <asp:Button ID="btnSetFlow" runat="server" Text="<%$ Lang:审核流程设置 %>" />
        <asp:Button ID="btnIPSet" runat="server" Text="<%$ Lang:登录IP设置 %>" />
        <table>
            <tr><td><asp:TextBox ID="txtEmpNo" runat="server" /></td>
                <td><asp:TextBox ID="txtEmpName" runat="server" /><asp:RequiredFieldValidator ID="reqEmpName" runat="server" ControlToValidate="txtEmpName" ErrorMessage="*" /></td></tr>
            <tr><td><asp:DropDownList ID="ddlNation" runat="server" /></td>
                <td><asp:DropDownList ID="ddlSex" runat="server" /></td></tr>
            <tr><td><asp:TextBox ID="txtTel" runat="server" /><asp:RequiredFieldValidator ID="reqTel" runat="server" ControlToValidate="txtTel" ErrorMessage="*" /></td>
                <td><asp:TextBox ID="txtExt" runat="server" /></td></tr>
            <tr><td><asp:TextBox ID="txtMobile" runat="server" /></td>
                <td><asp:TextBox ID="txtBirthday" runat="server" /></td></tr>
            <tr><td><asp:DropDownList ID="ddlJobStatus" runat="server" /></td>
                <td><uc1:department ID="ddlDept" runat="server" /><asp:TextBox ID="txtDept" runat="server" Visible="false" />
                    <asp:RequiredFieldValidator ID="reqDept" runat="server" ControlToValidate="ddlDept$divshow" ErrorMessage="*" /></td></tr>
            <tr><td><asp:DropDownList ID="ddlPost" runat="server" /></td>
                <td><asp:TextBox ID="txtAddr" runat="server" /></td></tr>
            <tr><td><asp:TextBox ID="txtEmail" runat="server" /><asp:RequiredFieldValidator ID="reqEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="*" /></td>
                <td><asp:TextBox ID="txtEmpRemarks" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:TextBox ID="txtLoginName" runat="server" /><asp:RequiredFieldValidator ID="reqLoginName" runat="server" ControlToValidate="txtLoginName" ErrorMessage="*" /></td>
                <td><asp:DropDownList ID="ddlGroup" runat="server" /></td></tr>
            <tr><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="reqPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="*" /></td>
                <td><asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" /></td></tr>
            <tr><td><asp:CheckBox ID="chkSuspend" runat="server" /></td>
                <td><asp:CheckBox ID="cbKeyLogin" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblHomeStyle" runat="server" /></td>
                <td><asp:DropDownList ID="ddlHomePageStyle" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="hfPwd" runat="server" />
        <asp:HiddenField ID="pwdState" runat="server" />
        <asp:HiddenField ID="confirmPwd" runat="server" />
        <asp:Label ID="lblMsg" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
