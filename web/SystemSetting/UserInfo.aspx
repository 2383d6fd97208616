<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_UserInfo" %>
<%@ Register Src="~/Usercontrols/department.ascx" TagName="department" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtNow" runat="server" style="display:none" />
        <table>
            <tr><td>员工编号</td><td><asp:TextBox ID="txtEmpNo" runat="server" ReadOnly="true" /></td>
                <td>姓名</td><td><asp:TextBox ID="txtEmpName" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>民族</td><td><asp:DropDownList ID="ddlNation" runat="server" /></td>
                <td>性别</td><td><asp:DropDownList ID="ddlSex" runat="server" /></td></tr>
            <tr><td>电话</td><td><asp:TextBox ID="txtTel" runat="server" /><asp:RequiredFieldValidator ID="reqTel" runat="server" ControlToValidate="txtTel" Text="*" /></td>
                <td>分机</td><td><asp:TextBox ID="txtExt" runat="server" /></td></tr>
            <tr><td>手机</td><td><asp:TextBox ID="txtMobile" runat="server" /></td>
                <td>生日</td><td><asp:TextBox ID="txtBirthday" runat="server" /></td></tr>
            <tr><td>部门</td><td><uc1:department ID="ddlDept" runat="server" /></td>
                <td>在职状态</td><td><asp:DropDownList ID="ddlJobStatus" runat="server" Enabled="false" /></td></tr>
            <tr><td>职位</td><td><asp:DropDownList ID="ddlPost" runat="server" Enabled="false" /></td>
                <td><asp:Label ID="lblHomeStyle" runat="server" Text="默认首页" /></td><td><asp:DropDownList ID="ddlHomePageStyle" runat="server" /></td></tr>
            <tr><td>地址</td><td><asp:TextBox ID="txtAddr" runat="server" /></td>
                <td>Email</td><td><asp:TextBox ID="txtEmail" runat="server" /><asp:RequiredFieldValidator ID="reqEmail" runat="server" ControlToValidate="txtEmail" Text="*" /></td></tr>
            <tr><td>备注</td><td colspan="3"><asp:TextBox ID="txtEmpRemarks" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:HiddenField ID="hfMailSettingRemark" runat="server" />
        <table>
            <tr><td>显示名</td><td><asp:TextBox ID="txtDisplayName" runat="server" /></td>
                <td>SMTP</td><td><asp:TextBox ID="txtServer" runat="server" /></td></tr>
            <tr><td>端口</td><td><asp:TextBox ID="txtPort" runat="server" /></td>
                <td>回复地址</td><td><asp:TextBox ID="txtMailSetAddr" runat="server" /></td></tr>
            <tr><td>帐号</td><td><asp:TextBox ID="txtLoginID" runat="server" /></td>
                <td>密码</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" onchange="document.getElementById('pwdState').value='1'" /><asp:HiddenField ID="pwdState" runat="server" Value="0" /></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" />
        <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" CausesValidation="false" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" CausesValidation="false" OnClick="btnCancel_Click" />
        <asp:Button ID="btnChangePassword" runat="server" Text="<%$ Lang:COMMON_Button_ChangePassword %>" CausesValidation="false" OnClick="btnChangePassword_Click" />
        <asp:Button ID="btnTest" runat="server" Text="<%$ Lang:测试 %>" Visible="false" CausesValidation="false" OnClick="btnTest_Click" />
    </form>
</body>
</html>
