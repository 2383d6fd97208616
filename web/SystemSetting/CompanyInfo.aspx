<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_CompanyInfo" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:LoginPage_CompanyNameInfo %>" /></td><td><asp:TextBox ID="txtCompanyName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Tel %>" /></td><td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Fax %>" /></td><td><asp:TextBox ID="txtFax" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ZipCode %>" /></td><td><asp:TextBox ID="txtZipCode" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Email %>" /></td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_HomeUrl %>" /></td><td><asp:TextBox ID="txtHomePage" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /></td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Bank %>" /></td><td><asp:TextBox ID="txtBankName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_BankAccount %>" /></td><td><asp:TextBox ID="txtPaymentAccount" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Image ID="hidImg" runat="server" /></td></tr>
            <tr id="trUpload" runat="server"><td><asp:FileUpload ID="UploadLogo" runat="server" /><asp:Label ID="lblLogoTips" runat="server"></asp:Label></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" />
            <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Visible="false" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" />
        </div>
    </form>
</body>
</html>
