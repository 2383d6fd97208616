<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustServiceFlow" %>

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
            <div><asp:LinkButton ID="lbuNewCust" runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomer %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnSee" runat="server" OnClick="lbtnSee_Click" Text="<%$ Lang:COMMON_Markup_ViewCustomers %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnProcess" runat="server" OnClick="lbtnProcess_Click" Text="<%$ Lang:COMMON_Markup_ProcessCustVisit %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbutConsultation" runat="server" OnClick="lbutConsultation_Click" Text="<%$ Lang:SMENUFUNC_MENUTEXT_3141 %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnComplain" runat="server" OnClick="lbtnComplain_Click" Text="<%$ Lang:SMENUFUNC_MENUTEXT_3151 %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbutreturn" runat="server" OnClick="lbutreturn_Click" Text="<%$ Lang:COMMON_Markup_BrowseCustVisits %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbutInquiry" runat="server" OnClick="lbutInquiry_Click" Text="<%$ Lang:COMMON_Markup_ViewQuestionnaires %>"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbutCaseAnalyse" runat="server" OnClick="lbutCaseAnalyse_Click" Text="<%$ Lang:COMMON_Markup_CaseAnalysis %>"></asp:LinkButton></div>
        </div>
    </form>
</body>
</html>
