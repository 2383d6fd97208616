<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmployeeEdit" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><asp:TextBox ID="txtEmpNo" runat="server" /></td><td><asp:TextBox ID="txtEmpName" runat="server" /></td></tr>
        <tr><td><asp:DropDownList ID="ddlDept" runat="server" /></td><td><asp:DropDownList ID="ddlJobStetus" runat="server" /></td></tr>
        <tr id="pnlJob"><td><asp:DropDownList ID="ddlJob" runat="server" /></td><td></td></tr>
        <tr><td><asp:TextBox ID="txtTel" runat="server" /></td><td><asp:TextBox ID="txtPhoneExt" runat="server" /> <asp:CheckBox ID="cbxSMSService" runat="server" /></td></tr>
        <tr><td><asp:TextBox ID="txtAddr" runat="server" /></td><td><asp:TextBox ID="txtDesc" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td><asp:CheckBox ID="ckbIsUser" runat="server" /><input type="hidden" id="hidValue" runat="server" /></td><td></td></tr>
        <tr id="rowUserInfo" runat="server"><td><asp:TextBox ID="txtUserName" runat="server" /></td><td><asp:DropDownList ID="drpRole" runat="server" /> <asp:CheckBox ID="chkUnActive" runat="server" /></td></tr>
        <tr id="rosUserInfoPass" runat="server"><td><asp:TextBox ID="txtPassword" runat="server" /></td><td><asp:TextBox ID="txtConfrim" runat="server" /></td></tr>
    </table>
    <uc1:EditInfo ID="EditInfo1" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    </form>
</body>
</html>
