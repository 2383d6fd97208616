<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_Department" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <input type="button" id="btnNew" runat="server" value="<%$ Lang:新建 %>" onclick="window.showModalDialog('DepartmentEdit.aspx?mode=1','','dialogWidth:560px')" onserverclick="btnNew_ServerClick" />
    <asp:Button ID="btnDele" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDele_Click" />
    <asp:GridView ID="gvDepartment" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvDepartment_RowDataBound">
        <PagerSettings Visible="false" />
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="ibtnEdit_Click" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="DEPT_NO" HeaderText="<%$ Lang:CustomerService_No %>" />
            <asp:HyperLinkField DataTextField="DEPT_NAME" HeaderText="<%$ Lang:SystemSetting_Dept %>" DataNavigateUrlFields="DEPT_NO" DataNavigateUrlFormatString="DepartmentView.aspx?deptId={0}" />
            <asp:BoundField DataField="DEPT_DESC" HeaderText="<%$ Lang:SalesBehavior_Description %>" />
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="pagerDep" runat="server" ShowCustomInfo="true" OnPageChanged="pagerDep_PageChanged" />
    </form>
</body>
</html>
