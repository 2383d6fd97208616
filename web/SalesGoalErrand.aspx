<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesGoalErrand" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // 销售目标：向 AutoCompleteAsyn 取 hdnEmpNo 的数字 (选“团队”时取团队的：getuserteamsalesgoaldetail，本年)，每组一个表显示在 divGoal
        // 表的标题与栏头取 divGoalNames 中 KYlabel 的多语言文字 (data-goal 为 caption:组名、head:栏名)
        function goalText(v) { return String(v).replace(/&/g, "&amp;").replace(/</g, "&lt;"); }
        function goalName(name) {
            var labels = document.getElementById("divGoalNames").getElementsByTagName("span");
            for (var i = 0; i < labels.length; i++)
                if (labels[i].getAttribute("data-goal") == name) return labels[i].innerHTML;
            return name.substring(name.indexOf(":") + 1);
        }
        function goalTable(title, rows) {
            var keys = [], html;
            for (var k in rows[0]) keys.push(k);
            html = "<table border='1'><caption>" + goalName("caption:" + title) + "</caption><tr>";
            for (var j = 0; j < keys.length; j++) html += "<th>" + goalName("head:" + keys[j]) + "</th>";
            html += "</tr>";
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
        <div id="divGoalNames" style="display: none">
            <KY:KYlabel ID="KYlabel1" runat="server" Lankey="SalesGoalErrand_CaptionItems" data-goal="caption:Items" />
            <KY:KYlabel ID="KYlabel2" runat="server" Lankey="SalesGoalErrand_CaptionMTD" data-goal="caption:MTD" />
            <KY:KYlabel ID="KYlabel3" runat="server" Lankey="SalesGoalErrand_CaptionQuarter" data-goal="caption:Quarter" />
            <KY:KYlabel ID="KYlabel4" runat="server" Lankey="SalesGoalErrand_CaptionHalfYear" data-goal="caption:HalfYear" />
            <KY:KYlabel ID="KYlabel5" runat="server" Lankey="SalesGoalErrand_CaptionYear" data-goal="caption:Year" />
            <KY:KYlabel ID="KYlabel6" runat="server" Lankey="SalesGoalErrand_CaptionReference" data-goal="caption:Reference" />
            <KY:KYlabel ID="KYlabel7" runat="server" Lankey="SalesGoalErrand_CaptionMonth" data-goal="caption:Month" />
            <KY:KYlabel ID="KYlabel8" runat="server" Lankey="SalesGoalErrand_CaptionWeek" data-goal="caption:Week" />
            <KY:KYlabel ID="KYlabel9" runat="server" Lankey="SalesGoalErrand_CaptionDay" data-goal="caption:Day" />
            <KY:KYlabel ID="KYlabel10" runat="server" Lankey="SalesGoalErrand_CaptionDetails" data-goal="caption:Details" />
            <KY:KYlabel ID="KYlabel11" runat="server" Lankey="COMMON_Markup_Salesman" data-goal="head:Salesperson" />
            <KY:KYlabel ID="KYlabel12" runat="server" Lankey="SalesBehavior_target" data-goal="head:Goal" />
            <KY:KYlabel ID="KYlabel13" runat="server" Lankey="SalesGoalErrand_MTD" data-goal="head:MTD" />
            <KY:KYlabel ID="KYlabel14" runat="server" Lankey="SalesGoalErrand_Remain" data-goal="head:Remain" />
            <KY:KYlabel ID="KYlabel15" runat="server" Lankey="SalesGoalErrand_RemainDays" data-goal="head:RemainDays" />
            <KY:KYlabel ID="KYlabel16" runat="server" Lankey="SalesGoalErrand_RunRate" data-goal="head:RunRate" />
            <KY:KYlabel ID="KYlabel17" runat="server" Lankey="SalesGoalErrand_Scheduled" data-goal="head:Scheduled" />
            <KY:KYlabel ID="KYlabel18" runat="server" Lankey="SalesGoalErrand_MonthExcess" data-goal="head:MonthExcess" />
            <KY:KYlabel ID="KYlabel19" runat="server" Lankey="SalesGoalErrand_MonthExcessPercent" data-goal="head:MonthExcessPercent" />
            <KY:KYlabel ID="KYlabel20" runat="server" Lankey="SalesGoalErrand_Sale" data-goal="head:Sale" />
            <KY:KYlabel ID="KYlabel21" runat="server" Lankey="SalesGoalErrand_ComNum" data-goal="head:ComNum" />
            <KY:KYlabel ID="KYlabel22" runat="server" Lankey="XSJH" data-goal="head:OpportNum" />
            <KY:KYlabel ID="KYlabel23" runat="server" Lankey="SalesGoalErrand_AppointNum" data-goal="head:AppointNum" />
            <KY:KYlabel ID="KYlabel24" runat="server" Lankey="SalesGoalErrand_LeadNum" data-goal="head:LeadNum" />
            <KY:KYlabel ID="KYlabel25" runat="server" Lankey="SalesGoalErrand_DealDoneNum" data-goal="head:DealDoneNum" />
            <KY:KYlabel ID="KYlabel26" runat="server" Lankey="SalesGoalErrand_Sales" data-goal="head:Sales" />
            <KY:KYlabel ID="KYlabel27" runat="server" Lankey="SalesGoalErrand_Tracking" data-goal="head:Tracking" />
            <KY:KYlabel ID="KYlabel28" runat="server" Lankey="CustomerResource_Type" data-goal="head:ShowType" />
            <KY:KYlabel ID="KYlabel29" runat="server" Lankey="CustomerService_No" data-goal="head:EmpOrTeamNo" />
        </div>
        <input id="hdnEmpNo" runat="server" type="hidden" />
        <input id="hdnPath" runat="server" type="hidden" />
        <input id="hdnPathName" runat="server" type="hidden" />
    </form>
</body>
</html>
