<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CCMEmailInfo" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        Email <asp:TextBox ID="txtEmail" runat="server"></asp:TextBox>
        <asp:RequiredFieldValidator ID="rdfddress" runat="server" ControlToValidate="txtEmail" ErrorMessage="*" EnableClientScript="false"></asp:RequiredFieldValidator>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:新增 %>" style="display:none" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
