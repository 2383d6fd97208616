<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_MuiltEmp" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfMsRalationClass" runat="server" />
        <asp:HiddenField ID="hfMsRalationKey" runat="server" />
        <asp:HiddenField ID="hfMsSelectType" runat="server" Value="0" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Button_Add %>" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
        <asp:GridView ID="gvShow" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chbSelect" runat="server" /><asp:Label ID="lblkey" runat="server" Text='<%# Eval("MS_SELECT_KEY") %>' Visible="false" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MS_SELECT_NM" />
                <asp:BoundField DataField="MS_SELECT_KEY" />
                <asp:BoundField DataField="MS_SELECT_DEPT" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnConfirm" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnConfirm_Click" />
    </form>
</body>
</html>
