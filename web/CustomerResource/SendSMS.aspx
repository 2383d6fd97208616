<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_SendSMS" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // The contact page (ContactsInfo) that opens this dialog through ModalDialogFrame passes its window: the recipient is its contact.
        window.onload = function () {
            var opener = window.parent.dialogArguments;
            if (opener && opener.document) {
                var fields = [['txtPerson', 'txtName'], ['hfd_mobile', 'txtMobile'], ['hfCCMKey', 'hfCCMKey']];
                for (var i = 0; i < fields.length; i++) {
                    var src = opener.document.getElementById(fields[i][1]);
                    if (src) document.getElementById(fields[i][0]).value = src.value;
                }
            }
        };
    </script>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfd_sendtype" runat="server" />
        <asp:HiddenField ID="hfd_mobile" runat="server" />
        <asp:HiddenField ID="hfCCMKey" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSRecipient %>" /></td><td><span id="isMust" runat="server">*</span><asp:TextBox ID="txtPerson" runat="server"></asp:TextBox> <asp:Button ID="btnSearchEmp" runat="server" Text="..." /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSContent %>" /></td><td><span id="isMust2" runat="server" visible="false">*</span><asp:TextBox ID="txtSMSContent" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="Label1" runat="server"></asp:Label>
        <asp:Button ID="btnSend" runat="server" Text="<%$ Lang:COMMON_Button_Send %>" OnClick="btnSend_Click" />
    </form>
</body>
</html>
