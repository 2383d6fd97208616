<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="CustomerResource_AddressInfo" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/Region.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input id="hdnCountry" runat="server" type="hidden" />
        <input id="hdnProvince" runat="server" type="hidden" />
        <input id="hdnCity" runat="server" type="hidden" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_AddressType %>" /></td><td><asp:DropDownList ID="ddlAddressType" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CountryProvinceCity %>" /></td><td>
                <asp:DropDownList ID="ddlCountry" runat="server"></asp:DropDownList>
                <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Province %>" /> <asp:DropDownList ID="ddlProvince" runat="server"></asp:DropDownList>
                <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_City %>" /> <asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ZipCode %>" /></td><td><asp:TextBox ID="txtZipCode" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblAddr %>" /></td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox>
                <asp:RequiredFieldValidator ID="rdfddress" runat="server" ControlToValidate="txtAddress" ErrorMessage="*" EnableClientScript="false"></asp:RequiredFieldValidator></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
