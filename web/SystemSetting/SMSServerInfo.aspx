<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SMSServerInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Account %>" /></td><td><asp:TextBox ID="txtLoginID" runat="server"></asp:TextBox><asp:RequiredFieldValidator ID="reqLoginID" runat="server" ControlToValidate="txtLoginID" Text="*" ForeColor="Red"></asp:RequiredFieldValidator></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Password %>" /></td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" onchange="document.getElementById('pwdState').value='1';"></asp:TextBox><asp:HiddenField ID="pwdState" runat="server" Value="0" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSType %>" /></td><td><asp:DropDownList ID="ddlSmsType" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSBatchLength %>" /></td><td><asp:TextBox ID="txtBatchLength" runat="server"></asp:TextBox> <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSSplit %>" /> <asp:TextBox ID="txtSplit" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" CausesValidation="false" />
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" Visible="false" CausesValidation="false" />
        <ky:KYButton ID="btnTest" runat="server" Text="<%$ Lang:测试 %>" OnClick="btnTest_Click" CausesValidation="false" />
    </form>
</body>
</html>
