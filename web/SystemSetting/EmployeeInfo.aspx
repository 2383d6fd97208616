<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmployeeInfo" %>
<%@ Register Src="~/Usercontrols/department.ascx" TagName="department" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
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
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpNo %>" /></td><td><asp:TextBox ID="txtEmpNo" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpName %>" /></td><td><asp:TextBox ID="txtEmpName" runat="server" /><asp:RequiredFieldValidator ID="reqEmpName" runat="server" ControlToValidate="txtEmpName" ErrorMessage="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Ethnicity %>" /></td><td><asp:DropDownList ID="ddlNation" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_14 %>" /></td><td><asp:DropDownList ID="ddlSex" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:电话 %>" /></td><td><asp:TextBox ID="txtTel" runat="server" /><asp:RequiredFieldValidator ID="reqTel" runat="server" ControlToValidate="txtTel" ErrorMessage="*" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Ext %>" /></td><td><asp:TextBox ID="txtExt" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:手机 %>" /></td><td><asp:TextBox ID="txtMobile" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_Birthday %>" /></td><td><ky:DatePicker ID="txtBirthday" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EmploymentStatus %>" /></td><td><asp:DropDownList ID="ddlJobStatus" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:部门 %>" /></td><td><uc1:department ID="ddlDept" runat="server" /><asp:TextBox ID="txtDept" runat="server" Visible="false" />
                    <asp:RequiredFieldValidator ID="reqDept" runat="server" ControlToValidate="ddlDept$divshow" ErrorMessage="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Post %>" /></td><td><asp:DropDownList ID="ddlPost" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblAddr %>" /></td><td><asp:TextBox ID="txtAddr" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Email %>" /></td><td><asp:TextBox ID="txtEmail" runat="server" /><asp:RequiredFieldValidator ID="reqEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="*" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_FlowRemark %>" /></td><td><asp:TextBox ID="txtEmpRemarks" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_LoginName %>" /></td><td><asp:TextBox ID="txtLoginName" runat="server" /><asp:RequiredFieldValidator ID="reqLoginName" runat="server" ControlToValidate="txtLoginName" ErrorMessage="*" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserGroup %>" /></td><td><asp:DropDownList ID="ddlGroup" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Password %>" /></td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="reqPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="*" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ConfirmPassword %>" /></td><td><asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" /></td></tr>
            <tr><td></td><td><asp:CheckBox ID="chkSuspend" runat="server" Text="<%$ Lang:停用 %>" /></td>
                <td></td><td><asp:CheckBox ID="cbKeyLogin" runat="server" Text="<%$ Lang:LoginPage_Key_Required_Tip %>" /></td></tr>
            <tr><td><asp:Label ID="lblHomeStyle" runat="server" Text="<%$ Lang:COMMON_Markup_DefaultHomePage %>" /></td><td><asp:DropDownList ID="ddlHomePageStyle" runat="server" /></td></tr>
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
