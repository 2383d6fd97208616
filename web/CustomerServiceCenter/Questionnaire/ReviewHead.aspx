<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_ReviewHead" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Investigator %>" /> <asp:Label ID="lblEmployeeName" runat="server" />
        <asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /> <asp:TextBox ID="txtCustName" runat="server" ReadOnly="true" />
        <asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" OnClick="ibtnSearch_Click" />
    </form>
</body>
</html>
