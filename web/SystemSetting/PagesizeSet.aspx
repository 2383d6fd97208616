<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_PagesizeSet" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:每页显示笔数 %>" /></td><td><asp:TextBox ID="TextPageSize" runat="server" /> <asp:RangeValidator ID="valpagesize" runat="server" ControlToValidate="TextPageSize" Type="Integer" MinimumValue="1" MaximumValue="100" /> <asp:HiddenField ID="hidpagesize" runat="server" /> <asp:Label ID="lbldefaultpagesize" runat="server" /></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" />
        <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" Visible="false" />
    </form>
</body>
</html>
