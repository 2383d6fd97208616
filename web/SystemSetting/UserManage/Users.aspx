<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_UserManage_Users" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserID %>" /></td><td><asp:TextBox ID="txtUserID" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpName %>" /></td><td><asp:TextBox ID="txtEmployeeName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserGroup %>" /></td><td><asp:DropDownList ID="drpRole" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Status %>" /></td><td><asp:DropDownList ID="drpActive" runat="server"></asp:DropDownList></td></tr>
        </table>
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCreate" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnCreate_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvResult_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="userID" HeaderText="<%$ Lang:SystemSetting_UserID %>" />
                <asp:BoundField DataField="employeeName" HeaderText="<%$ Lang:SystemSetting_EmpName %>" />
                <asp:BoundField DataField="stateName" HeaderText="<%$ Lang:SystemSetting_Status %>" />
                <asp:BoundField DataField="roleName" HeaderText="<%$ Lang:SystemSetting_UserGroup %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerNav" runat="server" OnPageChanged="pagerNav_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
