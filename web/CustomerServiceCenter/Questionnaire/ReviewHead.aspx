<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_ReviewHead" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        调查人 <asp:Label ID="lblEmployeeName" runat="server" />
        客户名称 <asp:TextBox ID="txtCustName" runat="server" ReadOnly="true" />
        <asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" OnClick="ibtnSearch_Click" />
    </form>
</body>
</html>
