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
            <div><asp:LinkButton ID="lbtnCreateCust" runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomer %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateNewSale" runat="server" Text="<%$ Lang:COMMON_Markup_NewOpportunity %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateTrack" runat="server" Text="<%$ Lang:COMMON_Markup_NewFollowUp %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnTrackManager" runat="server" OnClick="lbtnTrackManager_Click" Text="<%$ Lang:COMMON_Markup_FollowUpContact %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateCustDemand" runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomerRequirement %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="LinkButton1" runat="server"></asp:LinkButton></div>
            <div><asp:LinkButton ID="LinkButton2" runat="server"></asp:LinkButton></div>
            <div><asp:LinkButton ID="LinkButton5" runat="server"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnSalesCost" runat="server" OnClick="lbtnSalesCost_Click" Text="<%$ Lang:XSFY %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateSalesCost" runat="server" Text="<%$ Lang:COMMON_Markup_NewSalesCost %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateQuto" runat="server" Text="<%$ Lang:COMMON_LABEL_PROD_SELECT %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateOrder" runat="server" Text="<%$ Lang:COMMON_Markup_NewOrder %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateCont" runat="server" Text="<%$ Lang:COMMON_Markup_NewContract %>"></asp:LinkButton></div>
        </div>
    </form>
</body>
</html>
