<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_JoinCustList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_QuestionnaireDetail %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /> <asp:TextBox ID="txtCustName" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvResult_RowDataBound">
            <Columns>
                <asp:BoundField HeaderText="<%$ Lang:CustomerService_CustName %>" DataField="cus_nm_line" />
                <asp:BoundField HeaderText="<%$ Lang:CustomerResource_Address %>" DataField="cus_addr_line1" />
                <asp:BoundField HeaderText="<%$ Lang:CustomerResource_Email %>" DataField="cus_email" />
                <asp:BoundField HeaderText="<%$ Lang:CustomerResource_TelNo %>" DataField="cus_phone_no" />
                <asp:BoundField HeaderText="<%$ Lang:CustomerResource_CustNo %>" DataField="cust_key" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="navPager" runat="server" ShowCustomInfo="true" OnPageChanged="navPager_PageChanged" />
    </form>
</body>
</html>
