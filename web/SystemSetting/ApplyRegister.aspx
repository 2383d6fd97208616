<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ApplyRegister" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:LoginPage_CompanyNameInfo %>" /></td><td><asp:TextBox ID="txtCompanyName" runat="server" /><asp:RequiredFieldValidator ID="rfvCompanyName" runat="server" ControlToValidate="txtCompanyName" ErrorMessage="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Contact %>" /></td><td><asp:TextBox ID="txtContact" runat="server" /><asp:RequiredFieldValidator ID="rfvContact" runat="server" ControlToValidate="txtContact" ErrorMessage="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Tel %>" /></td><td><asp:TextBox ID="txtPhone" runat="server" /><asp:RequiredFieldValidator ID="rfvPhone" runat="server" ControlToValidate="txtPhone" ErrorMessage="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Fax %>" /></td><td><asp:TextBox ID="txtFax" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ZipCode %>" /></td><td><asp:TextBox ID="txtZipCode" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Email %>" /></td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_HomeUrl %>" /></td><td><asp:TextBox ID="txtHomePage" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /></td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="chkClearData" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblMsg" runat="server" /></td></tr>
            <tr><td><asp:Button ID="btnSubmit" runat="server" Text="<%$ Lang:COMMON_Markup_Submit %>" CausesValidation="false" OnClick="btnSubmit_Click" /> <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" CausesValidation="false" /></td></tr>
        </table>
    </form>
</body>
</html>
