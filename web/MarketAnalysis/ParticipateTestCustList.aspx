<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_ParticipateTestCustList" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_TestCustomers %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="CUST_KEY" HeaderText="<%$ Lang:CustomerResource_CustNo %>" />
                <asp:BoundField DataField="CUS_NM_LINE" HeaderText="<%$ Lang:CustomerService_CustName %>" />
                <asp:BoundField DataField="CCM_NAME" HeaderText="<%$ Lang:Cust_Import_Col_CCM_NAME %>" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
