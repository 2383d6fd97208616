<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_Register" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr id="NotReg" runat="server"><td></td></tr>
            <tr id="ReRegister" runat="server"><td><asp:Label ID="lblUserCount" runat="server"></asp:Label><ky:KYButton ID="btnUnRegister" runat="server" Text="<%$ Lang:COMMON_Markup_Unregister %>" OnClick="btnUnRegister_Click" CausesValidation="false" /></td></tr>
            <tr><td><asp:Label ID="lblMachineNo" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Order_SerialNumber %>" /></td><td><asp:TextBox ID="txtSerialNum" runat="server"></asp:TextBox><asp:RequiredFieldValidator ID="reqSerialNum" runat="server" ControlToValidate="txtSerialNum" Text="*" ForeColor="Red"></asp:RequiredFieldValidator></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:LoginPage_CompanyNameInfo %>" /></td><td><asp:TextBox ID="txtCompanyName" runat="server"></asp:TextBox><asp:RequiredFieldValidator ID="reqCompanyName" runat="server" ControlToValidate="txtCompanyName" Text="*" ForeColor="Red"></asp:RequiredFieldValidator></td></tr>
            <tr id="trRegCode" runat="server" visible="false"><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_RegCode %>" /></td><td><asp:TextBox ID="txtRegCode" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnCreateRegNo" runat="server" Text="<%$ Lang:COMMON_Markup_Register %>" OnClick="btnCreateRegNo_Click" />
        <ky:KYButton ID="btnReReg" runat="server" Text="<%$ Lang:COMMON_Markup_RegisterAgain %>" OnClick="btnReReg_Click" CausesValidation="false" />
    </form>
</body>
</html>
