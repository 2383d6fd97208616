<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_NewAddress" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerAddress %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlInput" runat="server">
            <table>
                <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_AddressType %>" /></td><td><asp:DropDownList ID="ddlAddrType" runat="server" /></td></tr>
                <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Country %>" /></td><td><select id="ddlCountry" runat="server"></select> <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Province %>" /> <select id="ddlProvince" runat="server"></select> <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_City %>" /> <select id="ddlCity" runat="server"></select>
                    <asp:HiddenField ID="hdnCountry" runat="server" /><asp:HiddenField ID="hdnProvince" runat="server" /><asp:HiddenField ID="hdnCity" runat="server" /></td></tr>
                <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /></td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
                <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ZipCode %>" /></td><td><asp:TextBox ID="txtPostCode" runat="server" /></td></tr>
            </table>
        </asp:Panel>
        <uc1:EditInfo ID="eiAddress" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    </form>
</body>
</html>
