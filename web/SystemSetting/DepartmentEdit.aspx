<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_DepartmentEdit" %>
<html>
<head runat="server">
    <title></title>
    <base target="_self" />
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_No %>" /></td><td><asp:TextBox ID="txtDeptNo" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Dept %>" /></td><td><asp:TextBox ID="txtDeptName" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /></td><td><asp:TextBox ID="txtCreateBy" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateDT %>" /></td><td><asp:TextBox ID="txtCreateDt" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_EditBy %>" /></td><td><asp:TextBox ID="txtModiBy" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_EditDT %>" /></td><td><asp:TextBox ID="txtModiDt" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Description %>" /></td><td colspan="3"><asp:TextBox ID="txtDesc" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    </form>
</body>
</html>
