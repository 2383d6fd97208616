<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ProductExpiry_" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ProductType %>" /></td><td><asp:DropDownList ID="ddlCategory" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ServicePeriodUnit %>" /></td><td><asp:DropDownList ID="ddlExpiryUnit" runat="server" /></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" />
        <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" Enabled="false" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" Visible="false" />
    </form>
</body>
</html>
