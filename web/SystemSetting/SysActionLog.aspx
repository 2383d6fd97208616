<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SysActionLog" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_OperEmp %>" /></td><td><asp:TextBox ID="txtOperEmp" runat="server"></asp:TextBox><input type="hidden" id="hfEmpNo" /><asp:Button ID="btnSearchEmp" runat="server" Text="..." /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_LoginIn %>" /></td><td><asp:TextBox ID="txtStartDT" runat="server"></asp:TextBox> - <asp:TextBox ID="txtEndDT" runat="server"></asp:TextBox></td>
                <td><asp:Button ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" /></td>
            </tr>
        </table>
        <asp:Button ID="btnDeleteLog" runat="server" Text="<%$ Lang:COMMON_Button_DeleteLog %>" Enabled="false" OnClick="btnDeleteLog_Click" />
        <asp:GridView ID="gvLogList" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="gvLogList_Sorting">
            <Columns>
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:BoundField DataField="LOG_OPERATE_DT" SortExpression="LOG_OPERATE_DT" />
                <asp:BoundField DataField="LOG_LOGOUT_DT" SortExpression="LOG_LOGOUT_DT" />
                <asp:BoundField DataField="LOG_IP" SortExpression="LOG_IP" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pageLog" runat="server" OnPageChanged="pageLog_PageChanged"></cc1:AspNetPager>
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
    </form>
</body>
</html>
