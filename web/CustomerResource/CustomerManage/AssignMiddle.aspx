<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_AssignMiddle" %>
<%@ Register Src="~/CustomerResource/Usercontrols/AssignMiddle.ascx" TagName="AssignMiddle" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:AssignMiddle ID="AssignMiddle1" runat="server" />
    </form>
</body>
</html>
