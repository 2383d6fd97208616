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
            <div><asp:LinkButton ID="lbtnNewMarketGeneralize" runat="server">新建市场推广</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnApprovePloy" runat="server" OnClick="lbtnApprovePloy_Click">浏览推广方案</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnUpGeneralizeInfo" runat="server" OnClick="lbtnUpGeneralizeInfo_Click">修改市场推广信息</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnNewCustGroup" runat="server">新建客户群</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnNewCustInfo" runat="server">新建客户信息</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnNewCase" runat="server">新建推广方案</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnMarketAnalyse" runat="server"></asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnSeeInquiryContent" runat="server" OnClick="lbtnSeeInquiryContent_Click">查看问卷分析结果</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCreateQuestionnaire" runat="server">新建调查问卷</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnProductAnalyse" runat="server" OnClick="lbtnProductAnalyse_Click">产品分析</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnCustAnalyse" runat="server" OnClick="lbtnCustAnalyse_Click">客户带来销售收入总额统计表</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnNewProductinfo" runat="server">新建产品信息</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnProductGeneralizeAnalyse" runat="server"></asp:LinkButton></div>
        </div>
    </form>
</body>
</html>
