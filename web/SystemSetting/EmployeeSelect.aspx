<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmployeeSelect" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
    <script type="text/javascript">
        function returnWin() { window.returnValue = document.getElementById('hidIds').value + '|' + document.getElementById('hidName').value; window.close(); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpName %>" /></td><td><asp:TextBox ID="txtEmployeeName" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Dept %>" /></td><td><asp:DropDownList ID="drpDepartment" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Post %>" /></td><td><asp:DropDownList ID="drpJob" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserGroup %>" /></td><td><asp:DropDownList ID="drpRole" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Tel %>" /></td><td><asp:TextBox ID="txtPhone" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Ext %>" /></td><td><asp:TextBox ID="txtPartPhone" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Status %>" /></td><td><asp:DropDownList ID="drpState" runat="server" /></td>
            <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_LoginName %>" /></td><td><asp:TextBox ID="txtUserID" runat="server" /></td>
            <td><asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" /></td>
        </tr>
    </table>
    <asp:GridView ID="gvEmployee" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowCommand="gvEmployee_RowCommand">
        <PagerSettings Visible="false" />
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="ckbSelect" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="dept_desc" HeaderText="<%$ Lang:SystemSetting_Dept %>" />
            <asp:BoundField DataField="emp_emp_no" HeaderText="<%$ Lang:SystemSetting_EmpNo %>" />
            <asp:BoundField DataField="emp_name" HeaderText="<%$ Lang:SystemSetting_EmpName %>" />
            <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_EmpName %>">
                <ItemTemplate><asp:LinkButton ID="lbtnChoise" runat="server" CommandName="Choise" CommandArgument='<%# Eval("emp_emp_no") %>' Text='<%# Eval("emp_name") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="job" HeaderText="<%$ Lang:SystemSetting_Post %>" />
            <asp:BoundField DataField="user_id" HeaderText="<%$ Lang:SystemSetting_LoginName %>" />
            <asp:BoundField DataField="emp_phone_no" HeaderText="<%$ Lang:SalesBehavior_Tel %>" />
            <asp:BoundField DataField="emp_phone_ext" HeaderText="<%$ Lang:SystemSetting_Ext %>" />
            <asp:BoundField DataField="ur_desc" HeaderText="<%$ Lang:SystemSetting_UserGroup %>" />
            <asp:BoundField DataField="state" HeaderText="<%$ Lang:SystemSetting_Status %>" />
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="pagerEmp" runat="server" ShowCustomInfo="true" OnPageChanged="pagerEmp_PageChanged" />
    <asp:Button ID="btnOk" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOk_Click" />
    <input type="button" id="htmClose" runat="server" value="<%$ Lang:COMMON_Button_Close %>" onclick="window.close()" />
    <input type="hidden" id="hidIds" runat="server" />
    <input type="hidden" id="hidName" runat="server" />
    </form>
</body>
</html>
