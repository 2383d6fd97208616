<%@ Page Language="C#" AutoEventWireup="true" Inherits="Print" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <style type="text/css">@media print { .Noprint { display: none; } }</style>
    <script type="text/javascript">
        // 打印内容 (Session["PrintHtml"]，如订单、报价单) 末尾的打印按钮 (class Noprint，不印出)
        function FunSet() { window.print(); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfTitle" runat="server" />
        <div id="divContain" runat="server"></div>
    </form>
</body>
</html>
