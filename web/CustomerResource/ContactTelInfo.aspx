<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ContactTelInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input id="hdnCphKey" runat="server" type="hidden" />
        <table>
            <tr><td><ky:KYlabel ID="lblPhoneType" runat="server" Lankey="CustomerResource_PhoneType"></ky:KYlabel></td><td><asp:DropDownList ID="ddlTelType" runat="server"></asp:DropDownList></td></tr>
            <tr><td><ky:KYlabel ID="lblCountryNo" runat="server" Lankey="SystemSetting_CountryCode"></ky:KYlabel></td><td><asp:TextBox ID="txtCountryCode" runat="server"></asp:TextBox></td></tr>
            <tr><td><ky:KYlabel ID="lblAreaCode" runat="server" Lankey="SystemSetting_AreaCode"></ky:KYlabel></td><td><asp:TextBox ID="txtAreaCode" runat="server"></asp:TextBox>
                <ky:KYRegularExpressionValidator ID="revAreaCode1" runat="server" ControlToValidate="txtAreaCode" ValidationExpression="\d*" ErrorMessage="*" EnableClientScript="false"></ky:KYRegularExpressionValidator></td></tr>
            <tr><td><ky:KYlabel ID="lblTelNo" runat="server" Lankey="电话"></ky:KYlabel></td><td><asp:TextBox ID="txtTel" runat="server"></asp:TextBox>
                <ky:KYRequiredFieldValidator ID="rdfTel" runat="server" ControlToValidate="txtTel" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td></tr>
            <tr><td><ky:KYlabel ID="lblExtNo" runat="server" Lankey="SystemSetting_Ext"></ky:KYlabel></td><td><asp:TextBox ID="txtExtNo" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" />
        <ky:KYButton ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnAdd_Click" style="display:none" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
