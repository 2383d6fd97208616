<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmailServerInfo" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_DisplayName %>" /></td><td><asp:TextBox ID="txtDisplayName" runat="server" /></td></tr>
            <tr><td>SMTP</td><td><asp:TextBox ID="txtServer" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Port %>" /></td><td><asp:TextBox ID="txtPort" runat="server" /><asp:RequiredFieldValidator ID="rfvPort" runat="server" ControlToValidate="txtPort" Text="*" /><asp:CompareValidator ID="cvPort" runat="server" ControlToValidate="txtPort" Operator="DataTypeCheck" Type="Integer" Text="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ReplyAddress %>" /></td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Account %>" /></td><td><asp:TextBox ID="txtLoginID" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Password %>" /></td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" onchange="document.getElementById('pwdState').value='1'" /></td></tr>
            <tr><td><asp:HiddenField ID="pwdState" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblMsg" runat="server" /></td></tr>
            <tr><td><asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" CausesValidation="false" /></td></tr>
            <tr><td><asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click" /></td></tr>
            <tr><td><asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" OnClick="btnCancel_Click" CausesValidation="false" /></td></tr>
            <tr><td><asp:Button ID="btnTest" runat="server" Text="<%$ Lang:测试 %>" OnClick="btnTest_Click" CausesValidation="false" /></td></tr>
        </table>
    </form>
</body>
</html>
