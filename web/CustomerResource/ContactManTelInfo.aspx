<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ContactManTelInfo" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hdnCphKey" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_PhoneType %>" /></td><td><asp:DropDownList ID="ddlTelType" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_CountryCode %>" /></td><td><asp:TextBox ID="txtCountryCode" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_AreaCode %>" /></td><td><asp:TextBox ID="txtAreaCode" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:电话 %>" /></td><td><asp:TextBox ID="txtTel" runat="server"></asp:TextBox>
                <asp:RequiredFieldValidator ID="rfvTel" runat="server" ControlToValidate="txtTel" ErrorMessage="*" EnableClientScript="false"></asp:RequiredFieldValidator></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Ext %>" /></td><td><asp:TextBox ID="txtExtNo" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnAdd_Click" style="display:none" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
