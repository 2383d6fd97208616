<%@ Page Language="C#" AutoEventWireup="true" Inherits="MyStudio_MyCalendar_AddCalendar" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // 保存前检查日期 (btnSave_Click 以 DateTime.Parse 转换)
        function IsDate(value) {
            var m = /^(\d{4})[-\/](\d{1,2})[-\/](\d{1,2})$/.exec(value.replace(/^\s+|\s+$/g, ''));
            if (!m) return false;
            var d = new Date(m[1], m[2] - 1, m[3]);
            return d.getFullYear() == m[1] && d.getMonth() == m[2] - 1 && d.getDate() == m[3];
        }
        function FormCheck() {
            if (!IsDate(document.getElementById('txtDate').value)) {
                alert('日期格式不正确！');
                document.getElementById('txtDate').focus();
                return false;
            }
            return true;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="showGrayDiv" runat="server"></div>
        <asp:Label ID="lblMsg" runat="server" />
        <input type="text" id="txtDate" runat="server" />
        <asp:DropDownList ID="ddlHour" runat="server" />
        <asp:DropDownList ID="ddlMinite" runat="server" />
        <asp:TextBox ID="txtTheme" runat="server" />
        <asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" />
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="返回" OnClick="btnCancel_Click" />
    </form>
</body>
</html>
