<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmailNoteInfo" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:GridView ID="gvNote" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvNote_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="SS_Class_Name" />
                    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chbIsNote" runat="server" /><asp:Label ID="lblMail" runat="server" Text='<%# Eval("SS_MAIL_FG") %>' style="display:none" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chbIsNoteSNS" runat="server" /><asp:Label ID="lblSMS" runat="server" Text='<%# Eval("SS_SMS_FG") %>' style="display:none" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView></td></tr>
            <tr><td><asp:Label ID="lblMsg" runat="server" /></td></tr>
            <tr><td><asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" /></td></tr>
            <tr><td><asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click" /></td></tr>
            <tr><td><asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" OnClick="btnCancel_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
