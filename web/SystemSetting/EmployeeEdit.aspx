<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmployeeEdit" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // 是否为系统用户 (ckbIsUser)：勾选时显示登录名、角色与密码栏，并记入 hidValue
        function showUserInfo(box) {
            var display = box.checked ? '' : 'none';
            document.getElementById('rowUserInfo').style.display = display;
            document.getElementById('rosUserInfoPass').style.display = display;
            document.getElementById('hidValue').value = box.checked ? 'true' : 'false';
        }
        function onLoad() { showUserInfo(document.getElementById('ckbIsUser')); }
        // 新建保存后：窗口留着建下一位 (服务器已给出下一个员工号)，关闭时返回 1，员工列表回传重新列出
        function OnGoing() { window.returnValue = 1; }
        // 保存前：程序有登录名就建立用户，不比较两次密码；所以不是用户时清空登录名与密码，是用户时登录名必填、两次密码须一致
        function btnSave_onClick() {
            var user = document.getElementById('txtUserName'), pwd = document.getElementById('txtPassword'), confirm = document.getElementById('txtConfrim');
            if (!document.getElementById('ckbIsUser').checked) {
                user.value = pwd.value = confirm.value = '';
                return true;
            }
            if (user.value.replace(/^\s+|\s+$/g, '') == '') { alert('用户名不能为空'); user.focus(); return false; }
            if (pwd.value != confirm.value) { alert('两次输入的密码不一致！'); pwd.focus(); return false; }
            return true;
        }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpNo %>" /></td><td><asp:TextBox ID="txtEmpNo" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpName %>" /></td><td><asp:TextBox ID="txtEmpName" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Dept %>" /></td><td><asp:DropDownList ID="ddlDept" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EmploymentStatus %>" /></td><td><asp:DropDownList ID="ddlJobStetus" runat="server" /></td></tr>
        <tr id="pnlJob"><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Post %>" /></td><td><asp:DropDownList ID="ddlJob" runat="server" /></td><td></td><td></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Tel %>" /></td><td><asp:TextBox ID="txtTel" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Ext %>" /></td><td><asp:TextBox ID="txtPhoneExt" runat="server" /> <asp:CheckBox ID="cbxSMSService" runat="server" Text="<%$ Lang:COMMON_Markup_AcceptsSMS %>" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /></td><td><asp:TextBox ID="txtAddr" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Remark %>" /></td><td><asp:TextBox ID="txtDesc" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="ckbIsUser" runat="server" Text="<%$ Lang:SystemSetting_IsUser %>" /><input type="hidden" id="hidValue" runat="server" /></td><td></td><td></td></tr>
        <tr id="rowUserInfo" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_LoginName %>" /></td><td><asp:TextBox ID="txtUserName" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserGroup %>" /></td><td><asp:DropDownList ID="drpRole" runat="server" /> <asp:CheckBox ID="chkUnActive" runat="server" Text="<%$ Lang:停用 %>" /></td></tr>
        <tr id="rosUserInfoPass" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Password %>" /></td><td><asp:TextBox ID="txtPassword" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ConfirmPassword %>" /></td><td><asp:TextBox ID="txtConfrim" runat="server" /></td></tr>
    </table>
    <uc1:EditInfo ID="EditInfo1" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    </form>
</body>
</html>
