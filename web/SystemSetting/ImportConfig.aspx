<%@ Page Language="C#" AutoEventWireup="true" Inherits="ImportConfig" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript">
        function checkForm() {
            var file = document.getElementById("<%= flUpload.ClientID %>").value.toLowerCase();
            if (file.length < 4 || file.substring(file.length - 4) != ".xls") { alert("<%= fileUpTipText %>"); return false; }
            if (!/^\d+$/.test(document.getElementById("<%= txtErrorNum.ClientID %>").value)) { alert("<%= Cust_Import_Type_Positive_Number %>"); return false; }
            if (document.getElementById("<%= ddlYesOrNo.ClientID %>").value == "0" && !document.getElementById("<%= chkCustName.ClientID %>").checked
                && !document.getElementById("<%= chkPhone.ClientID %>").checked && !document.getElementById("<%= chkEmail.ClientID %>").checked) { alert("<%= Cust_Import_Judge_Column %>"); return false; }
            return true;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <table>
            <tr><td><%= GetMutillanguage("Cust_Import_Label_File") %></td><td><asp:FileUpload ID="flUpload" runat="server" /> <asp:CheckBox ID="chkIsHaveTitle" runat="server" Checked="true" /></td></tr>
            <tr><td><%= GetMutillanguage("Cust_Import_Label_RepeatColumn") %></td>
                <td><asp:CheckBox ID="chkCustName" runat="server" Checked="true" /><%= GetMutillanguage("Cust_Import_Col_CUS_NM_LINE") %>
                    <asp:CheckBox ID="chkPhone" runat="server" /><%= GetMutillanguage("Cust_Import_Col_CUS_PHONE_NO") %>
                    <asp:CheckBox ID="chkEmail" runat="server" /><%= GetMutillanguage("Cust_Import_Col_CUS_EMAIL") %></td></tr>
            <tr><td><%= GetMutillanguage("Cust_Import_Label_ImportRepeat") %></td><td><asp:DropDownList ID="ddlYesOrNo" runat="server" /></td></tr>
            <tr><td><%= GetMutillanguage("Cust_Import_Label_MatchMode") %></td><td><asp:DropDownList ID="ddlMatch" runat="server" /></td></tr>
            <tr><td><%= GetMutillanguage("Cust_Import_Label_Owner") %></td>
                <td><asp:TextBox ID="txtRelationMgr" runat="server" /><input type="hidden" id="hdnEscOwner" runat="server" /> <asp:Button ID="btnSearchEmp" runat="server" Text="..." />
                    <%= GetMutillanguage("Cust_Import_Label_RelType") %> <asp:DropDownList ID="ddlRelationType" runat="server" /></td></tr>
            <tr><td><%= GetMutillanguage("Cust_Import_Label_ErrorNum") %></td><td><asp:TextBox ID="txtErrorNum" runat="server" Text="0" /></td></tr>
            <tr><td colspan="2"><asp:Label ID="SystemSetting_ImportRemark" runat="server" /></td></tr>
            <tr><td colspan="2"><ky:KYButton ID="KYbtnNext" runat="server" Text="<%$ Lang:COMMON_Markup_Next %>" OnClick="KYbtnNext_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
