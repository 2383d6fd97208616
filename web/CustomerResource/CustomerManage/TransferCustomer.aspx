<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_TransferCustomer" %>
<%@ Register Src="~/CustomerResource/Usercontrols/AssignCustomer.ascx" TagName="AssignCustomer" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:AssignCustomer ID="AssignCustomer1" runat="server" />
    </form>
</body>
</html>
