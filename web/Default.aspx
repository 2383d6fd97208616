<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<%@ Register Src="~/Usercontrols/HeaderTop.ascx" TagName="HeaderTop" TagPrefix="uc1" %>
<%@ Register Src="~/Usercontrols/Header.ascx" TagName="Header" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <style type="text/css">
        .show { display: block; }
        .show_none { display: none; }
        .button_midst, .button_midst_none, .offup_none { display: inline-block; cursor: pointer; }
        .button_left, .button_right, .button_left_none, .button_right_none, .offup_left_none, .offup_right_none { display: none; }
    </style>
    <script type="text/javascript">
        function onMouseOn_Out(obj, suffix) { }
        function DisplaySubMenu(obj, subMenuId) {
            var divs = document.getElementById('subMenus').getElementsByTagName('div');
            for (var i = 0; i < divs.length; i++) {
                if (divs[i].id && divs[i].id.indexOf('subMenu') == 0 && divs[i].id.indexOf('subMenuItme') != 0) {
                    divs[i].className = (divs[i].id == subMenuId) ? 'show' : 'show_none';
                }
            }
        }
        function loadMainPage(url, obj) {
            document.getElementById('main').src = url;
        }
        function TimeOut() {
            window.top.location.href = 'LoginPage.aspx';
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:HeaderTop ID="HeaderTop1" runat="server" />
        <div id="subMenus">
            <uc1:Header ID="Header1" runat="server" />
        </div>
        <table width="100%" cellpadding="0" cellspacing="0">
            <tr>
                <td style="width: 180px; vertical-align: top;">
                    <iframe id="left" name="left" src="LeftPanelPage.aspx" width="180" height="600" frameborder="0"></iframe>
                </td>
                <td style="vertical-align: top;">
                    <iframe id="main" name="main" src="<%= StartHomePage %>" width="100%" height="600" frameborder="0"></iframe>
                </td>
            </tr>
        </table>
        <iframe id="refresh" name="refresh" src="RefreshCache.aspx" width="0" height="0" frameborder="0" style="display: none"></iframe>
    </form>
</body>
</html>
