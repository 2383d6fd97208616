<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmailSendInterval" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_6802 %>" /></td><td><asp:TextBox ID="txtInterval" runat="server" />
            <asp:RequiredFieldValidator ID="reqInterval" runat="server" ControlToValidate="txtInterval" Text="*" />
            <asp:CompareValidator ID="cvInterval" runat="server" ControlToValidate="txtInterval" Operator="DataTypeCheck" Type="Integer" Text="*" /></td></tr>
    </table>
    <asp:Label ID="lblMsg" runat="server" />
    <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" CausesValidation="false" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" CausesValidation="false" OnClick="btnCancel_Click" />
    </form>
</body>
</html>
