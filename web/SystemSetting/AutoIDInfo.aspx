<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_AutoIDInfo" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:GridView ID="gvAutoID" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvAutoID_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="SAI_CLASS" />
                    <asp:TemplateField><ItemTemplate><asp:TextBox ID="txtPreFix" runat="server" Text='<%# Eval("SAI_PRE") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:TextBox ID="txtBegin" runat="server" Text='<%# Eval("SAI_SINCE") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:TextBox ID="txtGlideNum" runat="server" Text='<%# Eval("SAI_LONG") %>' /></ItemTemplate></asp:TemplateField>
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
