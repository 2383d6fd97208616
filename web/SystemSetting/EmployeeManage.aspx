<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmployeeManage" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpName %>" /></td><td><asp:TextBox ID="txtEmployeeName" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_LoginName %>" /></td><td><asp:TextBox ID="txtUserID" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Tel %>" /></td><td><asp:TextBox ID="txtPhone" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Ext %>" /></td><td><asp:TextBox ID="txtPartPhone" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Dept %>" /></td><td><asp:DropDownList ID="drpDepartment" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Post %>" /></td><td><asp:DropDownList ID="drpJob" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserGroup %>" /></td><td><asp:DropDownList ID="drpRole" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Status %>" /></td><td><asp:DropDownList ID="drpState" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
    <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:COMMON_Markup_NewEmployee %>" OnClick="btnNew_Click" />
    <asp:Button ID="btnDele" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDele_Click" />
    <asp:Button ID="btnLoginedUsers" runat="server" Text="<%$ Lang:COMMON_Button_LoginedUsers %>" OnClick="btnLoginedUsers_Click" />
    <asp:GridView ID="gvEmployee" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvEmployee_RowDataBound">
        <PagerSettings Visible="false" />
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="ckbSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" OnClick="ibtnEdit_Click" AlternateText="<%$ Lang:COMMON_Button_Edit %>" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="emp_emp_no" HeaderText="<%$ Lang:SystemSetting_EmpNo %>" />
            <asp:BoundField DataField="emp_name" HeaderText="<%$ Lang:SystemSetting_EmpName %>" />
            <asp:BoundField DataField="user_id" HeaderText="<%$ Lang:SystemSetting_LoginName %>" />
            <asp:BoundField DataField="dept_desc" HeaderText="<%$ Lang:SystemSetting_Dept %>" />
            <asp:BoundField DataField="job" HeaderText="<%$ Lang:SystemSetting_Post %>" />
            <asp:BoundField DataField="jobstate" HeaderText="<%$ Lang:COMMON_Markup_EmploymentStatus %>" />
            <asp:BoundField DataField="emp_phone_no" HeaderText="<%$ Lang:SalesBehavior_Tel %>" />
            <asp:BoundField DataField="emp_phone_ext" HeaderText="<%$ Lang:SystemSetting_Ext %>" />
            <asp:BoundField DataField="ur_desc" HeaderText="<%$ Lang:SystemSetting_UserGroup %>" />
            <asp:BoundField DataField="state" HeaderText="<%$ Lang:SystemSetting_Status %>" />
            <asp:TemplateField><ItemTemplate><asp:Label ID="labSet" runat="server" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="pagerEmp" runat="server" ShowCustomInfo="true" OnPageChanged="pagerEmp_PageChanged" />
    </form>
</body>
</html>
