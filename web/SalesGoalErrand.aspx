<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesGoalErrand" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // 销售目标：向 AutoCompleteAsyn 取 hdnEmpNo 的数字 (选“团队”时取团队的：getuserteamsalesgoaldetail，本年)，每组一个表显示在 divGoal
        function goalText(v) { return String(v).replace(/&/g, "&amp;").replace(/</g, "&lt;"); }
        function goalTable(title, rows) {
            var keys = [], html;
            for (var k in rows[0]) keys.push(k);
            html = "<table border='1'><caption>" + title + "</caption><tr><th>" + keys.join("</th><th>") + "</th></tr>";
            for (var i = 0; i < rows.length; i++) {
                html += "<tr>";
                for (var j = 0; j < keys.length; j++) html += "<td>" + goalText(rows[i][keys[j]]) + "</td>";
                html += "</tr>";
            }
            return html + "</table>";
        }
        function loadGoal() {
            var team = document.getElementById("rblSales_1").checked;
            var xhr = new XMLHttpRequest();
            xhr.open("GET", "AutoCompleteAsyn.aspx?type=" + (team ? "getuserteamsalesgoaldetail" : "getusersalesgoaldetail")
                + "&words=" + encodeURIComponent(document.getElementById("hdnEmpNo").value) + "&condition=" + (team ? new Date().getFullYear() : ""), false);
            xhr.send(null);
            var data = xhr.status == 200 && xhr.responseText != "" ? JSON.parse(xhr.responseText) : {}, html = "";
            for (var k in data) html += goalTable(k, data[k] instanceof Array ? data[k] : [data[k]]);
            document.getElementById("divGoal").innerHTML = html;
        }
        window.onload = loadGoal;
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:RadioButtonList ID="rblSales" runat="server" RepeatDirection="Horizontal" onclick="loadGoal()">
            <asp:ListItem Value="0" Selected="True"></asp:ListItem>
            <asp:ListItem Value="1"></asp:ListItem>
        </asp:RadioButtonList>
        <div id="gray" runat="server"></div>
        <div id="divGoal"></div>
        <KY:KYlabel ID="KYlabel1" runat="server" />
        <KY:KYlabel ID="KYlabel58" runat="server" />
        <KY:KYlabel ID="KYlabel10" runat="server" />
        <KY:KYlabel ID="KYlabel12" runat="server" />
        <KY:KYlabel ID="KYlabel19" runat="server" />
        <KY:KYlabel ID="KYlabel32" runat="server" />
        <KY:KYlabel ID="KYlabel26" runat="server" />
        <KY:KYlabel ID="KYlabel33" runat="server" />
        <KY:KYlabel ID="KYlabel34" runat="server" />
        <KY:KYlabel ID="KYlabel42" runat="server" />
        <KY:KYlabel ID="KYlabel35" runat="server" />
        <KY:KYlabel ID="KYlabel36" runat="server" />
        <KY:KYlabel ID="KYlabel52" runat="server" />
        <KY:KYlabel ID="KYlabel46" runat="server" />
        <KY:KYlabel ID="KYlabel45" runat="server" />
        <KY:KYlabel ID="KYlabel37" runat="server" />
        <KY:KYlabel ID="KYlabel47" runat="server" />
        <KY:KYlabel ID="KYlabel38" runat="server" />
        <KY:KYlabel ID="KYlabel53" runat="server" />
        <KY:KYlabel ID="KYlabel48" runat="server" />
        <KY:KYlabel ID="KYlabel39" runat="server" />
        <KY:KYlabel ID="KYlabel54" runat="server" />
        <KY:KYlabel ID="KYlabel51" runat="server" />
        <KY:KYlabel ID="KYlabel57" runat="server" />
        <KY:KYlabel ID="KYlabel40" runat="server" />
        <KY:KYlabel ID="KYlabel41" runat="server" />
        <KY:KYlabel ID="KYlabel43" runat="server" />
        <KY:KYlabel ID="KYlabel55" runat="server" />
        <KY:KYlabel ID="KYlabel56" runat="server" />
        <KY:KYlabel ID="KYlabel44" runat="server" />
        <KY:KYlabel ID="KYlabel49" runat="server" />
        <KY:KYlabel ID="KYlabel50" runat="server" />
        <KY:KYlabel ID="KYlabel9" runat="server" />
        <KY:KYlabel ID="lblSubject" runat="server" />
        <KY:KYlabel ID="KYlabel4" runat="server" />
        <KY:KYlabel ID="lblContact" runat="server" />
        <KY:KYlabel ID="KYlabel5" runat="server" />
        <KY:KYlabel ID="KYlabel2" runat="server" />
        <KY:KYlabel ID="KYlabel6" runat="server" />
        <KY:KYlabel ID="lblPresentStage" runat="server" />
        <KY:KYlabel ID="KYlabel7" runat="server" />
        <KY:KYlabel ID="KYlabel3" runat="server" />
        <KY:KYlabel ID="KYlabel8" runat="server" />
        <KY:KYlabel ID="KYlabel11" runat="server" />
        <KY:KYlabel ID="KYlabel18" runat="server" />
        <KY:KYlabel ID="KYlabel25" runat="server" />
        <KY:KYlabel ID="KYlabel13" runat="server" />
        <KY:KYlabel ID="KYlabel20" runat="server" />
        <KY:KYlabel ID="KYlabel27" runat="server" />
        <KY:KYlabel ID="KYlabel14" runat="server" />
        <KY:KYlabel ID="KYlabel21" runat="server" />
        <KY:KYlabel ID="KYlabel28" runat="server" />
        <KY:KYlabel ID="KYlabel15" runat="server" />
        <KY:KYlabel ID="KYlabel22" runat="server" />
        <KY:KYlabel ID="KYlabel29" runat="server" />
        <KY:KYlabel ID="KYlabel16" runat="server" />
        <KY:KYlabel ID="KYlabel23" runat="server" />
        <KY:KYlabel ID="KYlabel30" runat="server" />
        <KY:KYlabel ID="KYlabel17" runat="server" />
        <KY:KYlabel ID="KYlabel24" runat="server" />
        <KY:KYlabel ID="KYlabel31" runat="server" />
        <input id="hdnEmpNo" runat="server" type="hidden" />
        <input id="hdnPath" runat="server" type="hidden" />
        <input id="hdnPathName" runat="server" type="hidden" />
    </form>
</body>
</html>
