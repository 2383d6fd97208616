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
        <asp:TextBox ID="txtTheme" runat="server" />
        <input type="text" id="txtStartDate" runat="server" />
        <input type="text" id="txtEndDate" runat="server" />
        <asp:DropDownList ID="ddlState" runat="server" />
        <asp:DropDownList ID="ddlPriority" runat="server" />
        <asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" />
        <input type="text" id="txtResponsMen" runat="server" />
        <asp:ListBox ID="lib_ResponsMen" runat="server" />
        <input type="hidden" id="inpHidEmpNo" runat="server" />
        <input type="hidden" id="inpHidEmpName" runat="server" />
        <asp:ImageButton ID="ibtnSeletEmp" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="ibtnSeletEmp_Click" />
        <asp:Button ID="btn_DelResponsMen" runat="server" Text="<%$ Lang:COMMON_Button_Remove %>" OnClick="btn_DelResponsMen_Click" />
        <asp:TextBox ID="txtMemo" runat="server" TextMode="MultiLine" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnSelectMen" runat="server" Text="<%$ Lang:COMMON_Button_Select %>" OnClick="btnSelectMen_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" />
    </form>
</body>
</html>
