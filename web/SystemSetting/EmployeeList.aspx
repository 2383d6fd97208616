<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmployeeList" %>
<%@ Register Src="~/Usercontrols/GeneralSearchControl.ascx" TagName="GeneralSearchControl" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:HiddenField ID="hfModuleID" runat="server" />
    <div>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true" />
        <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" OnClientClick="window.showModalDialog('../CustomerResource/AdvancedCustomSearch.aspx?ModuleID=' + document.getElementById('hfModuleID').value);" />
    </div>
    <asp:Button ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
    <asp:Button ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
    <asp:GridView ID="gvEmployee" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnRowDataBound="gvEmployee_RowDataBound" OnSorting="gvEmployee_Sorting">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="ckbSelect" runat="server" />
                    <asp:HiddenField ID="hfEmpNo" runat="server" Value='<%# Eval("EMP_EMP_NO") %>' />
                    <asp:HiddenField ID="hfUrState" runat="server" Value='<%# Eval("USER_STATE_CD") %>' />
                    <asp:HiddenField ID="hfUrGroup" runat="server" Value='<%# Eval("USER_GRP_ID") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" OnClick="ibtnEdit_Click" AlternateText="<%$ Lang:COMMON_Button_Edit %>" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField SortExpression="EMP_NAME">
                <ItemTemplate><asp:LinkButton ID="lbtnEmpName" runat="server" Text='<%# Eval("EMP_NAME") %>' OnClick="lbtnEmpName_Click" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="USER_ID" SortExpression="USER_ID" />
            <asp:BoundField DataField="DEPT_DESCR" SortExpression="DEPT_DESCR" />
            <asp:BoundField DataField="JOB_DESCR" SortExpression="JOB_DESCR" />
            <asp:BoundField DataField="EMP_MOBILE_PHONE_NO" SortExpression="EMP_MOBILE_PHONE_NO" />
            <asp:BoundField DataField="EMP_PHONE_EXT" SortExpression="EMP_PHONE_EXT" />
            <asp:BoundField DataField="UG_GROUP_NAME" SortExpression="UG_GROUP_NAME" />
            <asp:BoundField DataField="STATE_DESCR" SortExpression="STATE_DESCR" />
            <asp:TemplateField>
                <ItemTemplate><ky:KYLinkButton ID="lkAuthSet" runat="server" Text="<%$ Lang:SystemSetting_AuthSetting %>" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="pageUser" runat="server" ShowCustomInfo="true" OnPageChanged="pageUser_PageChanged" />
    <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
    </form>
</body>
</html>
