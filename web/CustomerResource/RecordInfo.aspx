<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_RecordInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server">
            <asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></asp:HyperLink>
        </div>
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CODE_DESCR_CALLNO %>" /></td><td><asp:TextBox ID="txtCallNo" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CODE_DESCR_CALLTIME %>" /></td><td><asp:TextBox ID="txtCallTime" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server"></asp:TextBox><asp:HiddenField ID="RE_CUST_KEY" runat="server" />
                <ky:KYRequiredFieldValidator ID="Required2" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator>
                <asp:Button ID="btnSearchCust" runat="server" Text="..." OnClick="btnSearchCust_Click" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:TextBox ID="txtClientName" runat="server"></asp:TextBox><asp:HiddenField ID="RE_CCM_KEY" runat="server" />
                <asp:Button ID="btnSearchCCM" runat="server" Text="..." OnClick="btnSearchCCM_Click" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:负责人 %>" /></td><td><asp:TextBox ID="txtOwner" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CallType %>" /></td><td><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList></td></tr>
        </table>
        <asp:HiddenField ID="hfWarningMsg" runat="server" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave1" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave1_Click1" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
