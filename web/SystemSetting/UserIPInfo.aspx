<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_UserIPInfo" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <div id="topEditDiv" runat="server" visible="false"><asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:修改 %>" /></div>
    <table>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_IP_Type %>" /></td><td><asp:DropDownList ID="ddlIPType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlIPType_SelectedIndexChanged" /></td></tr>
        <tr><td><asp:Label ID="lblIPStart" runat="server" /></td><td><asp:TextBox ID="txtIPStart" runat="server" />
            <asp:RequiredFieldValidator ID="reqIPStart" runat="server" ControlToValidate="txtIPStart" Text="*" /></td></tr>
        <tr id="trIPEnd" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_IP_RangeEnd %>" /></td><td><asp:TextBox ID="txtIPEnd" runat="server" />
            <asp:RequiredFieldValidator ID="reqIPEnd" runat="server" ControlToValidate="txtIPEnd" Text="*" />
            <asp:CustomValidator ID="cvIPEnd" runat="server" ControlToValidate="txtIPEnd" Text="*" />
            <asp:CustomValidator ID="cvIPEndLarge" runat="server" ControlToValidate="txtIPEnd" Text="*" /></td></tr>
        <tr><td></td><td><asp:Label ID="lblTip" runat="server" /><br /><asp:Label ID="lblExample" runat="server" /></td></tr>
    </table>
    <asp:Label ID="lblMsg" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    <asp:Button ID="btnClose" runat="server" />
    </form>
</body>
</html>
