<%@ Page Language="C#" AutoEventWireup="true" Inherits="AddPlanOrTask" %>


<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/DateCheck.js"></script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblMsg" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_Title %>" /></td><td colspan="3"><asp:TextBox ID="txtTheme" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><input type="text" id="txtStartDate" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_CompletionDate %>" /></td><td><input type="text" id="txtEndDate" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_CurrentStatus %>" /></td><td><asp:DropDownList ID="ddlState" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CODE_DESCR_SCH_PRIORITY_CAPTION %>" /></td><td><asp:DropDownList ID="ddlPriority" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /></td><td colspan="3"><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:负责人 %>" /></td><td colspan="3"><input type="text" id="txtResponsMen" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_SendToSpec %>" /></td><td colspan="3"><asp:ListBox ID="lib_ResponsMen" runat="server" /></td></tr>
        </table>
        <input type="hidden" id="inpHidEmpNo" runat="server" />
        <input type="hidden" id="inpHidEmpName" runat="server" />
        <asp:ImageButton ID="ibtnSeletEmp" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="ibtnSeletEmp_Click" />
        <asp:Button ID="btn_DelResponsMen" runat="server" Text="<%$ Lang:COMMON_Button_Remove %>" OnClick="btn_DelResponsMen_Click" />
        <asp:Literal runat="server" Text="<%$ Lang:备注 %>" /> <asp:TextBox ID="txtMemo" runat="server" TextMode="MultiLine" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnSelectMen" runat="server" Text="<%$ Lang:COMMON_Button_Select %>" OnClick="btnSelectMen_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" />
    </form>
</body>
</html>
