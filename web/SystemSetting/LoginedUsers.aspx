<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_LoginedUsers" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:Button ID="btnForceExit" runat="server" Text="<%$ Lang:COMMON_Markup_ForceLogout %>" OnClick="btnForceExit_Click" />
    <asp:Button ID="btnRefrech" runat="server" Text="<%$ Lang:LoginPage_Refresh %>" OnClick="btnRefrech_Click" />
    <asp:GridView ID="gvLoginedUserList" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10"
        OnRowDataBound="gvLoginedUserList_RowDataBound" OnSorting="gvLoginedUserList_Sorting" OnPageIndexChanging="gvLoginedUserList_PageIndexChanging">
        <PagerSettings Visible="false" />
        <Columns>
            <asp:TemplateField>
                <HeaderTemplate><asp:CheckBox ID="chkHeader" runat="server" /></HeaderTemplate>
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_UserID %>" SortExpression="User_ID">
                <ItemTemplate><asp:Label ID="lblKey" runat="server" Text='<%# Eval("User_ID") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField HeaderText="<%$ Lang:SystemSetting_LastActiveTime %>" DataField="USER_LastActiveTime" SortExpression="USER_LastActiveTime" />
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="pagerLoginedUser" runat="server" ShowCustomInfo="true" OnPageChanged="pagerLoginedUser_PageChanged" />
    </form>
</body>
</html>
