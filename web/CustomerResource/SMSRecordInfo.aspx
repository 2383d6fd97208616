<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_SMSRecordInfo" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server"><asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></asp:HyperLink></div>
        <asp:HiddenField ID="hfCustKey" runat="server" />
        <asp:HiddenField ID="hfCCMKey" runat="server" />
        <asp:HiddenField ID="hfPhone" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSRecipient %>" /></td><td><asp:TextBox ID="txtRecipient" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Contact %>" /></td><td><asp:TextBox ID="txtCCMName" runat="server"></asp:TextBox> <asp:Button ID="btnSearchCCM" runat="server" Text="..." OnClick="btnSearchCCM_Click" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Sender %>" /></td><td><asp:TextBox ID="txtSender" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSContent %>" /></td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
