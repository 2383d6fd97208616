<%@ Page Language="C#" AutoEventWireup="true" Inherits="Customer_CoutomerGeneral" %>
<%@ Register Src="~/CustInfo/CustSearch.ascx" TagName="CustSearch" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript">
        var count = 0;
        function ShowMergerConfirm(gridId) {
            return true;
        }
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:CustSearch ID="CustSearch1" runat="server" />
    </form>
</body>
</html>
