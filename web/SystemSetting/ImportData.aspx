<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ImportData" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function EnableUpload() { return true; }
    </script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:导入 %>" /></td><td><asp:DropDownList ID="ddlImportTable" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlImportTable" ValidationGroup="import" Text="*" /></td>
                <td><asp:Button ID="btnDownload" runat="server" Text="<%$ Lang:COMMON_Markup_DownloadTemplate %>" CausesValidation="false" OnClick="btnDownload_Click" /></td>
            </tr>
            <tr>
                <td><asp:FileUpload ID="fuFile" runat="server" /></td>
                <td><asp:Button ID="btnUpload" runat="server" Text="<%$ Lang:导入 %>" ValidationGroup="import" OnClick="btnUpload_Click" /></td>
            </tr>
            <tr><td colspan="2"><asp:Literal ID="ltMsg" runat="server" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:导出 %>" /></td><td><asp:DropDownList ID="ddlImportOut" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlImportOut" ValidationGroup="export" Text="*" /></td>
                <td><asp:Button ID="btnImportOut" runat="server" Text="<%$ Lang:导出 %>" ValidationGroup="export" OnClick="btnImportOut_Click" /></td>
            </tr>
        </table>
    </form>
</body>
</html>
