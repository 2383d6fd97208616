<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SelectEmployee_sub" %>
<%@ Register Src="~/Usercontrols/GeneralSearchControl.ascx" TagName="GeneralSearchControl" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
    <script type="text/javascript">
        function returnVal(empNo, empName, deptName) { window.returnValue = empNo + '|' + empName + '|' + deptName; window.close(); }
        // ForMobile (SendSMS): the clicked employee's mobile (the row's mobile column) is the last value; none: emptyMsg
        function returnMobileVal(empNo, empName, deptName, emptyMsg) {
            var e = window.event, tr = e && (e.srcElement || e.target);
            while (tr && tr.tagName != 'TR') tr = tr.parentNode;
            var mobile = tr ? (tr.cells[7].innerText || tr.cells[7].textContent || '').replace(/^\s+|\s+$/g, '') : '';
            if (mobile == '') { alert(emptyMsg); return false; }
            window.returnValue = empNo + '|' + empName + '|' + mobile; window.close();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:HiddenField ID="hfModuleID" runat="server" />
    <asp:HiddenField ID="hfMobileEmptyMsg" runat="server" />
    <div>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true" />
        <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" OnClientClick="window.showModalDialog('../CustomerResource/AdvancedCustomSearch.aspx?ModuleID=' + document.getElementById('hfModuleID').value);" />
    </div>
    <asp:GridView ID="gvEmployee" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnRowDataBound="gvEmployee_RowDataBound" OnSorting="gvEmployee_Sorting">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="ckbSelect" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="hfEmpNo" runat="server" Value='<%# Eval("EMP_EMP_NO") %>' />
                    <asp:HiddenField ID="HiddenField1" runat="server" Value='<%# Eval("EMP_NAME") %>' />
                    <asp:HiddenField ID="HiddenField2" runat="server" Value='<%# Eval("DEPT_DESCR") %>' />
                    <asp:HiddenField ID="hfUrState" runat="server" Value='<%# Eval("USER_STATE_CD") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
            <asp:TemplateField SortExpression="EMP_NAME">
                <ItemTemplate><asp:LinkButton ID="lbtnEmployeeName" runat="server" Text='<%# Eval("EMP_NAME") %>' CommandArgument='<%# Eval("EMP_EMP_NO") %>'/></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="USER_ID" SortExpression="USER_ID" />
            <asp:BoundField DataField="DEPT_DESCR" SortExpression="DEPT_DESCR" />
            <asp:BoundField DataField="JOB_DESCR" SortExpression="JOB_DESCR" />
            <asp:BoundField DataField="EMP_MOBILE_PHONE_NO" SortExpression="EMP_MOBILE_PHONE_NO" />
            <asp:BoundField DataField="EMP_PHONE_EXT" SortExpression="EMP_PHONE_EXT" />
            <asp:BoundField DataField="UG_GROUP_NAME" SortExpression="UG_GROUP_NAME" />
            <asp:BoundField DataField="STATE_DESCR" SortExpression="STATE_DESCR" />
            <asp:TemplateField />
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="pageUser" runat="server" ShowCustomInfo="true" OnPageChanged="pageUser_PageChanged" />
    <asp:Button ID="btnOK" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOK_Click" />
    <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" OnClientClick="window.close();return false;" />
    </form>
</body>
</html>
