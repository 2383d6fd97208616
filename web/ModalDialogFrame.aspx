<%@ Page Language="C#" AutoEventWireup="true" Inherits="ModalDialogFrame" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title><%# title %></title>
    <script type="text/javascript">
        function LoadPage(url) {
            document.getElementById('frmDialog').src = url;
        }
        // 对话窗口中的页面保存之后 (PageBase.RefreshParentPage 的 top.Refresh())：返回 true 并关闭对话窗口，打开它的页面回传，重新列出
        function Refresh() {
            window.returnValue = true;
            window.close();
        }
        // 用户关闭对话窗口时：页面保存之后设的 window.returnValue (AddCustomerDemand、RequestInfo 的处理…) 在 frmDialog 的窗口上，交给对话窗口
        window.onbeforeunload = function () {
            var answer = document.getElementById('frmDialog').contentWindow.returnValue;
            if (answer !== undefined) window.returnValue = answer;
        };
    </script>
</head>
<body style="margin: 0px;">
    <form id="form1" runat="server">
        <iframe id="frmDialog" name="frmDialog" width="100%" height="100%" frameborder="0" style="position: absolute; height: 100%;"></iframe>
    </form>
</body>
</html>
