<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmailAndSMSParSetting" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSCount %>" /></td><td><asp:TextBox ID="txtSMSAcount" runat="server" />
                <ky:KYRangeValidator ID="KYRange_sms" runat="server" ControlToValidate="txtSMSAcount" Type="Integer" MinimumValue="0" MaximumValue="0" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSGroupCount %>" /></td><td><asp:TextBox ID="txtSMSGroupAcount" runat="server" />
                <asp:CustomValidator ID="CV_SMSGroup" runat="server" ControlToValidate="txtSMSGroupAcount" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmailCount %>" /></td><td><asp:TextBox ID="txtEmailAcount" runat="server" />
                <ky:KYRangeValidator ID="KYRange_email" runat="server" ControlToValidate="txtEmailAcount" Type="Integer" MinimumValue="0" MaximumValue="0" /></td></tr>
            <tr><td><asp:CheckBoxList ID="cbl_sms" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" /><asp:ListItem Value="2" /></asp:CheckBoxList></td></tr>
            <tr><td><asp:CheckBoxList ID="cbl_email" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" /><asp:ListItem Value="2" /></asp:CheckBoxList></td></tr>
            <tr><td><asp:RadioButtonList ID="rblAlert_sms" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True" /><asp:ListItem Value="1" /></asp:RadioButtonList></td></tr>
            <tr><td><asp:RadioButtonList ID="rblAlert_email" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True" /><asp:ListItem Value="1" /></asp:RadioButtonList></td></tr>
            <tr><td><asp:HiddenField ID="hfd_temp" runat="server" /><asp:Label ID="lblMsg" runat="server" /></td></tr>
            <tr><td><asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" CausesValidation="false" />
                <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" OnClick="btnCancel_Click" CausesValidation="false" /></td></tr>
        </table>
    </form>
</body>
</html>
