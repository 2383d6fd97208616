<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ImportProductInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <table>
            <tr>
                <td><asp:FileUpload ID="myFile" runat="server" /><asp:Image ID="imgWarn" runat="server" ImageUrl="~/images/Warn.gif" Visible="false" /></td>
                <td><a id="HPFormat" runat="server"><img id="imgFormat" runat="server" src="~/images/excel.gif" /></a></td>
                <td><ky:KYButton ID="btnImport" runat="server" Text="<%$ Lang:导入 %>" OnClick="btnImport_Click" /></td>
            </tr>
            <tr><td id="tdMsg" runat="server" colspan="3"></td></tr>
        </table>
    </form>
</body>
</html>
