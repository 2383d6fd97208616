<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_SendMail" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // The contact page (ContactsInfo) that opens this dialog through ModalDialogFrame passes its window: the recipient is its contact.
        window.onload = function () {
            var opener = window.parent.dialogArguments;
            if (opener && opener.document) {
                var fields = [['txtMailPerson', 'txtName'], ['hfd_email', 'txtEmail'], ['hfCCMKey', 'hfCCMKey']];
                for (var i = 0; i < fields.length; i++) {
                    var src = opener.document.getElementById(fields[i][1]);
                    if (src) document.getElementById(fields[i][0]).value = src.value;
                }
            }
        };
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfd_email" runat="server" />
        <asp:HiddenField ID="hfCCMKey" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_EmailTo %>" /></td><td><asp:TextBox ID="txtMailPerson" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Subject %>" /></td><td><asp:TextBox ID="txtPerson" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_MailContent %>" /></td><td><asp:TextBox ID="txtSMSContent" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="Label1" runat="server"></asp:Label>
        <asp:Button ID="btnSend" runat="server" Text="<%$ Lang:COMMON_Button_Send %>" OnClick="btnSend_Click" />
    </form>
</body>
</html>
