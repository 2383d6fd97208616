<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_BackUpRestoreSet" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:DOCUMENT_FILEPATH %>" /></td><td><asp:TextBox ID="txtPath" runat="server" /><asp:RegularExpressionValidator ID="validPath" runat="server" ControlToValidate="txtPath" ErrorMessage="*" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:DOCUMENT_FILEDESCR %>" /></td><td><asp:TextBox ID="txtNote" runat="server" /></td></tr>
            <tr><td><asp:Button ID="btnBackup" runat="server" Text="<%$ Lang:COMMON_Markup_BackUp %>" OnClick="btnBackup_Click" />
                <asp:Button ID="btnRestore" runat="server" Text="<%$ Lang:COMMON_Markup_Restore %>" CausesValidation="false" OnClick="btnRestore_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" CausesValidation="false" OnClick="btnDelete_Click" /></td></tr>
            <tr><td><asp:Label ID="lblMsg" runat="server" /><asp:Label ID="lblMsg2" runat="server" /></td></tr>
            <tr><td><asp:GridView ID="gvFileList" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:CheckBox ID="chkSelect" runat="server" />
                            <asp:HiddenField ID="hfFileID" runat="server" Value='<%# Eval("FileID") %>' />
                            <asp:Label ID="lblFileCD" runat="server" Text='<%# Eval("FileName") %>' style="display:none" />
                            <asp:Label ID="lblPath" runat="server" Text='<%# Eval("FilePath") %>' style="display:none" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="FileDate" />
                    <asp:BoundField DataField="FilePath" />
                    <asp:BoundField DataField="FileName" />
                    <asp:BoundField DataField="CreateBy" />
                    <asp:BoundField DataField="Remark" />
                </Columns>
            </asp:GridView></td></tr>
        </table>
    </form>
</body>
</html>
