<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_ParticipateTestCustList" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>测试客户</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="CUST_KEY" HeaderText="客户编号" />
                <asp:BoundField DataField="CUS_NM_LINE" HeaderText="客户名称" />
                <asp:BoundField DataField="CCM_NAME" HeaderText="联系人" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
