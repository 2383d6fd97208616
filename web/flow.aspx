<%@ Page Language="C#" AutoEventWireup="true" Inherits="flow" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function loadMainPage(url) {
            if (window.parent && window.parent != window && window.parent.loadMainPage) {
                window.parent.loadMainPage(url);
            } else {
                window.location.href = url;
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <div><asp:LinkButton ID="lbtnCreateCust" runat="server">新建客户</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateNewSale" runat="server">新建商机</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateTrack" runat="server">新建跟踪</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnTrackManager" runat="server" OnClick="lbtnTrackManager_Click">跟踪接触</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateCustDemand" runat="server">新建客户需求</asp:LinkButton></div>
            <div><asp:LinkButton ID="LinkButton1" runat="server"></asp:LinkButton></div>
            <div><asp:LinkButton ID="LinkButton2" runat="server"></asp:LinkButton></div>
            <div><asp:LinkButton ID="LinkButton5" runat="server"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnSalesCost" runat="server" OnClick="lbtnSalesCost_Click">销售费用</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateSalesCost" runat="server">新建销售费用</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateQuto" runat="server">选择产品</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateOrder" runat="server"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateCont" runat="server">新建合同</asp:LinkButton></div>
        </div>
    </form>
</body>
</html>
