<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ImportInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <table>
            <tr>
                <td><asp:FileUpload ID="myFile" runat="server" /><asp:Image ID="imgWarn" runat="server" ImageUrl="~/images/Warn.gif" Visible="false" /></td>
                <td><a id="HPFormat" runat="server"><img id="imgFormat" runat="server" src="~/images/excel.gif" /></a></td>
            </tr>
            <tr><td colspan="2"><%= GetMutillanguage("Cust_Import_Label_RepeatColumn") %>
                <asp:CheckBox ID="chkCustName" runat="server" Checked="true" /><%= GetMutillanguage("Cust_Import_Col_CUS_NM_LINE") %>
                <asp:CheckBox ID="chkPhone" runat="server" /><%= GetMutillanguage("Cust_Import_Col_CUS_PHONE_NO") %>
                <asp:CheckBox ID="chkEmail" runat="server" /><%= GetMutillanguage("Cust_Import_Col_CCM_EMAIL") %></td></tr>
            <tr><td colspan="2"><%= GetMutillanguage("Cust_Import_Label_MatchMode") %> <asp:DropDownList ID="ddlMatch" runat="server" />
                <%= GetMutillanguage("SystemSetting_ImportOverWrite") %> <asp:DropDownList ID="ddlYesOrNo" runat="server" /></td></tr>
            <tr><td colspan="2"><%= GetMutillanguage("Cust_Import_Label_Owner") %> <asp:TextBox ID="txtRelationMgr" runat="server" /><input type="hidden" id="hdnEscOwner" runat="server" /> <asp:Button ID="btnSearchEmp" runat="server" Text="..." /></td></tr>
            <tr><td colspan="2"><ky:KYButton ID="btnImport" runat="server" Text="<%$ Lang:导入 %>" OnClick="btnImport_Click" /></td></tr>
            <tr><td id="tdMsg" runat="server" colspan="2"></td></tr>
        </table>
    </form>
</body>
</html>
