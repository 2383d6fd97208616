<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_UserManage_UserPermission" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="labUserID" runat="server"></asp:Label>
        <asp:Label ID="labEmployeeName" runat="server"></asp:Label>
        <asp:Label ID="labRole" runat="server"></asp:Label>
        <asp:Label ID="labState" runat="server"></asp:Label>
        <table id="permission" runat="server">
            <tr>
                <td><asp:TreeView ID="tvModel" runat="server" OnSelectedNodeChanged="tvModel_SelectedNodeChanged"></asp:TreeView></td>
                <td>
                    <asp:GridView ID="gvPermission" runat="server" AutoGenerateColumns="false">
                        <Columns>
                            <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_Function %>"><ItemTemplate><%# GetMutillanguage(Eval("uc_prog_nm").ToString()) %></ItemTemplate></asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                    <asp:Button ID="btnOK" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOK_Click" />
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
