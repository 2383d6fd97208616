<%@ Page Language="C#" AutoEventWireup="true" Inherits="ImportMapped" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function selects() { return document.getElementById("MapperBoxContent").getElementsByTagName("select"); }
        function chkMapper() { document.getElementById("<%= ddlMapper.ClientID %>").disabled = !document.getElementById("<%= chkUserMapper.ClientID %>").checked; }
        function chkMapperName() { document.getElementById("<%= txtMapName.ClientID %>").disabled = !document.getElementById("<%= chkIsMapper.ClientID %>").checked; }
        // 已保存的方案：系统栏位 (text) 对应文件的列序号 (itemid)
        function selectMapperName() {
            var id = document.getElementById("<%= ddlMapper.ClientID %>").value;
            if (id == "") return;
            var xhr = new XMLHttpRequest();
            xhr.open("GET", "../AutoCompleteAsyn.aspx?type=getmapperdetails&words=" + encodeURIComponent(id), false);
            xhr.send(null);
            if (xhr.status != 200) return;
            var data = xhr.responseText == "" ? [] : eval("(" + xhr.responseText + ")").data;
            var s = selects();
            for (var i = 0; i < s.length; i++) s[i].selectedIndex = 0;
            for (var j = 0; j < data.length; j++) {
                var sel = s[parseInt(data[j].itemid, 10)];
                if (!sel) continue;
                for (var k = 0; k < sel.options.length; k++) if (sel.options[k].value.split("|")[0] == data[j].text) sel.selectedIndex = k;
            }
        }
        // hiddenField：每个对应的栏位为 "文件列序号|文件栏位|系统栏位|地区类型|表|资料类型|长度"，以 # 分隔
        function checkMapped() {
            var s = selects(), used = {}, items = [];
            for (var i = 0; i < s.length; i++) {
                if (s[i].value == "") continue;
                var col = s[i].value.split("|")[0];
                if (used[col]) { alert("<%= undefineRepeatselectText %>"); return false; }
                used[col] = true;
                items.push(i + "|" + s[i].title.replace(/[|#]/g, "") + "|" + s[i].value);
            }
            var req = document.getElementById("<%= hiddenReqField.ClientID %>").value;
            if (req != "") {
                var r = req.split(",");
                for (var j = 0; j < r.length; j++) if (!used[r[j].split("|")[0]]) { alert("<%= undefineTipText %>" + r[j].split("|")[1]); return false; }
            }
            if (document.getElementById("<%= chkIsMapper.ClientID %>").checked && document.getElementById("<%= txtMapName.ClientID %>").value.replace(/\s/g, "") == "") { alert("<%= undefineMapperNameTipText %>"); return false; }
            document.getElementById("<%= hiddenField.ClientID %>").value = items.join("#");
            return true;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div><asp:CheckBox ID="chkUserMapper" runat="server" /><%= GetMutillanguage("Cust_Import_Label_UseMapper") %> <asp:DropDownList ID="ddlMapper" runat="server" Enabled="true" /></div>
        <div id="MapperBoxContent" runat="server"></div>
        <div><asp:CheckBox ID="chkIsMapper" runat="server" /><%= GetMutillanguage("Cust_Import_Label_SaveMapper") %> <input type="text" id="txtMapName" runat="server" maxlength="100" /></div>
        <asp:HiddenField ID="hiddenReqField" runat="server" />
        <asp:HiddenField ID="hiddenField" runat="server" />
        <ky:KYButton ID="btnPreStep" runat="server" Text="<%$ Lang:COMMON_Markup_Back %>" OnClick="btnPreStep_Click" />
        <ky:KYButton ID="btnImport" runat="server" Text="<%$ Lang:导入 %>" OnClientClick="return checkMapped();" OnClick="btnImport_Click" />
    </form>
</body>
</html>
