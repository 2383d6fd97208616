<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_AddressInfo" %>
<%@ Register Src="~/CustomerResource/Usercontrols/AddressProperty.ascx" TagName="AddressProperty" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:AddressProperty ID="AddressProperty1" runat="server" />
    </form>
</body>
</html>
