<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_ViewCustAnswer" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_Survey %>" /></title>
    <script type="text/javascript">
        function Navigation(url) { document.getElementById("frmBody").src = url; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <iframe id="frmBody" name="frmBody" width="100%" height="460" frameborder="0"></iframe>
    </form>
</body>
</html>
