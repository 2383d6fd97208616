<%@ Page Language="C#" AutoEventWireup="true" Inherits="Customer_CoutomerGeneral" %>
<%@ Register Src="~/CustInfo/CustSearch.ascx" TagName="CustSearch" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript">
        var count = 0;
        function showMoreCondition(value) {
            document.getElementById("trMore").style.display = value == "1" ? "" : "none";
        }
        function onClick_show(id) {
            var hid = document.getElementById(id);
            hid.value = hid.value == "1" ? "0" : "1";
            showMoreCondition(hid.value);
        }
        function ShowMergerConfirm(gridId) {
            return true;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:CustSearch ID="CustSearch1" runat="server" />
    </form>
</body>
</html>
