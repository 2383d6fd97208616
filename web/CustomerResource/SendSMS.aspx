<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_SendSMS" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfd_sendtype" runat="server" />
        <asp:HiddenField ID="hfd_mobile" runat="server" />
        <asp:HiddenField ID="hfCCMKey" runat="server" />
        <table>
            <tr><td><span id="isMust" runat="server">*</span><asp:TextBox ID="txtPerson" runat="server"></asp:TextBox> <asp:Button ID="btnSearchEmp" runat="server" Text="..." /></td></tr>
            <tr><td><span id="isMust2" runat="server" visible="false">*</span><asp:TextBox ID="txtSMSContent" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="Label1" runat="server"></asp:Label>
        <asp:Button ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" />
    </form>
</body>
</html>
