<%@ Page Language="C#" AutoEventWireup="true" Inherits="ErrorPage" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function LoginAgain() {
            window.top.location.href = 'LoginPage.aspx';
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table id="messageInfo" runat="server" style="display: none">
            <tr>
                <td></td>
            </tr>
        </table>
    </form>
</body>
</html>
