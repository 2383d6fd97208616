<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_MessageRecordInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr id="trTitle" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Subject %>" /></td><td><asp:TextBox ID="txtTitle" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><ky:KYlabel ID="klbRecipient" runat="server" Lankey="CustomerResource_EmailTo" /><asp:Label ID="lblSmsRecipient" runat="server" Text="<%$ Lang:COMMON_Markup_RecipientMobile %>" Visible="false" /></td>
                <td><asp:TextBox ID="txtRecipient" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><ky:KYlabel ID="klbContent" runat="server" Lankey="COMMON_Markup_MailContent" /><asp:Label ID="lblSmsContent" runat="server" Text="<%$ Lang:SystemSetting_SMSContent %>" Visible="false" /></td>
                <td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr id="trAttachment" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Attachment %>" /></td><td><asp:Label ID="lblAttachment" runat="server" /></td></tr>
        </table>
    </form>
</body>
</html>
