<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_Bulletin_EditBulletin" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript" src="../../js/DateCheck.js"></script>
    <script type="text/javascript">
        // 保存前：有效期可空 (长期有效)，填了须为日期 (程序把它转换为日期)
        function FormCheck() { return document.getElementById('txtLeaveDay').value.replace(/\s/g, '') == '' || CheckDates(['txtLeaveDay']); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:Studio_Title %>" /> <asp:TextBox ID="txtTheme" runat="server" />
        <asp:RadioButtonList ID="rblType" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow" OnSelectedIndexChanged="rblType_SelectedIndexChanged">
            <asp:ListItem Value="0" Text="<%$ Lang:COMMON_List_Everyone %>" Selected="True" />
            <asp:ListItem Value="1" Text="<%$ Lang:COMMON_List_Specified %>" />
        </asp:RadioButtonList>
        <asp:Panel ID="pnlSelRen" runat="server" Visible="False">
            <asp:Literal runat="server" Text="<%$ Lang:Studio_SendToSpec %>" /> <asp:ListBox ID="lib_ResponsMen" runat="server" />
            <asp:Button ID="btnSelectMen" runat="server" Text="<%$ Lang:COMMON_Button_Select %>" OnClick="btnSelectMen_Click" />
            <asp:Button ID="Button1" runat="server" Text="<%$ Lang:COMMON_Button_Remove %>" OnClick="Button1_Click" />
        </asp:Panel>
        <input type="hidden" id="hidEmployeeIds" runat="server" />
        <input type="hidden" id="hidEmpName" runat="server" />
        <input type="hidden" id="inpLstEditDate" runat="server" />
        <asp:Literal runat="server" Text="<%$ Lang:Studio_ValidUntil %>" /> <input type="text" id="txtLeaveDay" runat="server" />
        <asp:CheckBox ID="cboxIssue" runat="server" Text="<%$ Lang:COMMON_Markup_Publish %>" />
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /> <asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" />
    </form>
</body>
</html>
