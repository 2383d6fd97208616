<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_Permission_AccessControl" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr id="trRole" runat="server">
                <td><input id="radRole" name="radType" type="radio" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserGroup %>" /></td>
                <td><asp:DropDownList ID="drpRole" runat="server"></asp:DropDownList></td>
            </tr>
            <tr id="trUser" runat="server">
                <td><input id="radUser" name="radType" type="radio" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserID %>" /></td>
                <td><asp:TextBox ID="txtUser" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnFind" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnFind_Click" />
        <table id="property" runat="server">
            <tr id="group">
                <td><asp:Label ID="labRole" runat="server"></asp:Label></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:AccessControl_RoleGroup %>" /></td>
                <td><asp:DropDownList ID="drpGroup" runat="server"></asp:DropDownList></td>
                <td><asp:Button ID="btnOKGroup" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOKGroup_Click" /></td>
            </tr>
            <tr id="role">
                <td><asp:Label ID="labUser" runat="server"></asp:Label></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserGroup %>" /></td>
                <td><asp:DropDownList ID="drpChooseRole" runat="server"></asp:DropDownList></td>
                <td><asp:Button ID="btnOKRole" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOKRole_Click" /></td>
            </tr>
        </table>
        <table id="permission" runat="server">
            <tr>
                <td><asp:TreeView ID="tvModel" runat="server" OnSelectedNodeChanged="tvModel_SelectedNodeChanged"></asp:TreeView></td>
                <td>
                    <asp:GridView ID="gvPermission" runat="server" AutoGenerateColumns="false">
                        <Columns>
                            <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_Function %>"><ItemTemplate><%# GetMutillanguage(Eval("uc_prog_nm").ToString()) %></ItemTemplate></asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                    <asp:Button ID="btnOK" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnOK_Click" />
                    <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" />
                </td>
            </tr>
        </table>
        <input id="hidRoleID" type="hidden" runat="server" />
    </form>
</body>
</html>
