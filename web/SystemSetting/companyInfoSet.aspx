<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_companyInfoSet" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:LoginPage_CompanyNameInfo %>" /></td><td><asp:TextBox ID="txt_incName" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /></td><td><asp:TextBox ID="txt_Address" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Tel %>" /></td><td><asp:TextBox ID="txt_Phone" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Fax %>" /></td><td><asp:TextBox ID="txt_Fax" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ZipCode %>" /></td><td><asp:TextBox ID="txt_Code" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Email %>" /></td><td><asp:TextBox ID="txt_Email" runat="server" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txt_Email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" Text="*" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_HomeUrl %>" /></td><td><asp:TextBox ID="txt_HomePage" runat="server" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txt_HomePage" ValidationExpression="http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&amp;=]*)?" Text="*" /></td></tr>
        <tr><td id="servr_NO" runat="server"></td><td id="servr_NOs" runat="server"><asp:TextBox ID="txt_card" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lab_logo" runat="server" Text="<%$ Lang:SystemSetting_CompanyLogo %>" /></td><td><asp:FileUpload ID="UploadLogo" runat="server" /></td></tr>
        <tr><td></td><td><asp:Image ID="IMG" runat="server" ImageUrl="~/SystemSetting/Image.aspx" /></td></tr>
    </table>
    <asp:Button ID="but_update" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="but_update_Click" />
    <asp:Button ID="but_alter" runat="server" Text="<%$ Lang:修改 %>" OnClick="but_alter_Click" />
    </form>
</body>
</html>
