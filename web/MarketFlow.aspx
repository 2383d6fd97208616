<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketFlow" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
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
            <div><asp:LinkButton ID="lbtnNewMarketGeneralize" runat="server" Text="<%$ Lang:COMMON_Markup_NewMarketing %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnApprovePloy" runat="server" OnClick="lbtnApprovePloy_Click" Text="<%$ Lang:COMMON_Markup_BrowsePromotionPlans %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnUpGeneralizeInfo" runat="server" OnClick="lbtnUpGeneralizeInfo_Click" Text="<%$ Lang:COMMON_Markup_EditMarketing %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnNewCustGroup" runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomerGroup %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnNewCustInfo" runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomerInfo %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnNewCase" runat="server" Text="<%$ Lang:COMMON_Markup_NewPromotionPlan %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnMarketAnalyse" runat="server"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnSeeInquiryContent" runat="server" OnClick="lbtnSeeInquiryContent_Click" Text="<%$ Lang:COMMON_Markup_ViewQuestionnaireAnalysis %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateQuestionnaire" runat="server" Text="<%$ Lang:COMMON_Markup_NewQuestionnaire %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnProductAnalyse" runat="server" OnClick="lbtnProductAnalyse_Click" Text="<%$ Lang:CPFX %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCustAnalyse" runat="server" OnClick="lbtnCustAnalyse_Click" Text="<%$ Lang:COMMON_Markup_CustSalesIncomeReport %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnNewProductinfo" runat="server" Text="<%$ Lang:COMMON_Markup_NewProductInformation %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnProductGeneralizeAnalyse" runat="server"></asp:LinkButton></div>
        </div>
    </form>
</body>
</html>
