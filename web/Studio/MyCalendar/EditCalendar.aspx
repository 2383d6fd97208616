<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_MyCalendar_EditCalendar" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/DateCheck.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_Date %>" /></td><td><input type="text" id="txtDate" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:HandingEvent_DateTime %>" /></td><td><asp:DropDownList ID="ddlHour" runat="server" /> : <asp:DropDownList ID="ddlMinite" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_MemoTitle %>" /></td><td colspan="3"><asp:TextBox ID="txtTheme" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /></td><td colspan="3"><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Return %>" OnClick="btnCancel_Click" />
    </form>
</body>
</html>
