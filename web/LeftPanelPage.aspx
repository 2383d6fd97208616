<%@ Page Language="C#" AutoEventWireup="true" Inherits="LeftPanelPage" %>
<%@ Register Src="~/Usercontrols/LeftStudioPanel.ascx" TagName="LeftStudioPanel" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        var remindFg = '<%= GetRemindFg() %>';
        function FocusLeftMenu(kind, obj, url) {
            if (window.parent && window.parent.loadMainPage) {
                window.parent.loadMainPage(url, obj);
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="lblShortCut" runat="server"></div>
        <div id="divShortCut" runat="server">
            <asp:Literal ID="literShortCut" runat="server"></asp:Literal>
        </div>
        <div id="lblReminder" runat="server"></div>
        <div id="divReminder" runat="server">
            <asp:Literal ID="literReminder" runat="server"></asp:Literal>
        </div>
        <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click" CausesValidation="false"></asp:LinkButton>
        <uc1:LeftStudioPanel ID="LeftStudioPanel1" runat="server" />
    </form>
</body>
</html>
