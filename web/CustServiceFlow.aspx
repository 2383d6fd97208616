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
            <div><asp:LinkButton ID="lbuNewCust" runat="server">新建客户</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnSee" runat="server" OnClick="lbtnSee_Click">查看客户</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnProcess" runat="server" OnClick="lbtnProcess_Click">处理回访信息</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbutConsultation" runat="server" OnClick="lbutConsultation_Click">客户咨询</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbtnComplain" runat="server" OnClick="lbtnComplain_Click">投诉管理</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbutreturn" runat="server" OnClick="lbutreturn_Click">浏览客户回访</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbutInquiry" runat="server" OnClick="lbutInquiry_Click">查看调查问卷</asp:LinkButton></div>
            <div><asp:LinkButton ID="lbutCaseAnalyse" runat="server" OnClick="lbutCaseAnalyse_Click">案件分析</asp:LinkButton></div>
        </div>
    </form>
</body>
</html>
