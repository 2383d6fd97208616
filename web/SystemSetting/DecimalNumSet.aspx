<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_DecimalNumSet" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_DecimalNumForCurrency %>" /></td><td><asp:TextBox ID="txtDecimalNumForCurrency" runat="server"></asp:TextBox>
                    <asp:Label ID="lblTips" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_DecimalNumForQty %>" /></td><td><asp:TextBox ID="txtDecimalNumForQty" runat="server"></asp:TextBox>
                    <asp:Label ID="lbldefaultpagesize" runat="server"></asp:Label></td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" />
            <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" OnClick="btnCancel_Click" />
        </div>
    </form>
</body>
</html>
