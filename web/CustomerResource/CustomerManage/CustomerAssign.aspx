<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_CustomerAssign" %>
<%@ Register Src="~/CustomerResource/Usercontrols/TranCustomer.ascx" TagName="TranCustomer" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:TranCustomer ID="TranCustomer1" runat="server" />
    </form>
</body>
</html>
