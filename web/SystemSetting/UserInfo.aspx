<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_UserInfo" %>
<%@ Register Src="~/Usercontrols/department.ascx" TagName="department" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtNow" runat="server" style="display:none" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpNo %>" /></td><td><asp:TextBox ID="txtEmpNo" runat="server" ReadOnly="true" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpName %>" /></td><td><asp:TextBox ID="txtEmpName" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Ethnicity %>" /></td><td><asp:DropDownList ID="ddlNation" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_14 %>" /></td><td><asp:DropDownList ID="ddlSex" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:电话 %>" /></td><td><asp:TextBox ID="txtTel" runat="server" /><asp:RequiredFieldValidator ID="reqTel" runat="server" ControlToValidate="txtTel" Text="*" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Ext %>" /></td><td><asp:TextBox ID="txtExt" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:手机 %>" /></td><td><asp:TextBox ID="txtMobile" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_Birthday %>" /></td><td><ky:DatePicker ID="txtBirthday" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:部门 %>" /></td><td><uc1:department ID="ddlDept" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EmploymentStatus %>" /></td><td><asp:DropDownList ID="ddlJobStatus" runat="server" Enabled="false" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Post %>" /></td><td><asp:DropDownList ID="ddlPost" runat="server" Enabled="false" /></td>
                <td><asp:Label ID="lblHomeStyle" runat="server" Text="<%$ Lang:COMMON_Markup_DefaultHomePage %>" /></td><td><asp:DropDownList ID="ddlHomePageStyle" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblAddr %>" /></td><td><asp:TextBox ID="txtAddr" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Email %>" /></td><td><asp:TextBox ID="txtEmail" runat="server" /><asp:RequiredFieldValidator ID="reqEmail" runat="server" ControlToValidate="txtEmail" Text="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_FlowRemark %>" /></td><td colspan="3"><asp:TextBox ID="txtEmpRemarks" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:HiddenField ID="hfMailSettingRemark" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_DisplayName %>" /></td><td><asp:TextBox ID="txtDisplayName" runat="server" /></td>
                <td>SMTP</td><td><asp:TextBox ID="txtServer" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Port %>" /></td><td><asp:TextBox ID="txtPort" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ReplyAddress %>" /></td><td><asp:TextBox ID="txtMailSetAddr" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Account %>" /></td><td><asp:TextBox ID="txtLoginID" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Password %>" /></td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" onchange="document.getElementById('pwdState').value='1'" /><asp:HiddenField ID="pwdState" runat="server" Value="0" /></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" />
        <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" CausesValidation="false" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click"
            OnClientClick="document.getElementById('hfMailSettingRemark').value = document.getElementById('txtServer').value == '' ? '0' : '1';" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" CausesValidation="false" OnClick="btnCancel_Click" />
        <asp:Button ID="btnChangePassword" runat="server" Text="<%$ Lang:COMMON_Button_ChangePassword %>" CausesValidation="false" OnClick="btnChangePassword_Click" />
        <asp:Button ID="btnTest" runat="server" Text="<%$ Lang:测试 %>" Visible="false" CausesValidation="false" OnClick="btnTest_Click" />
    </form>
</body>
</html>
