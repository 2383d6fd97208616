<%@ Page language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="CustomerResource_CustomerManage_CreateCustomer" %>
<%@ Register Src="~/CustomerResource/Usercontrols/CreateCustomer.ascx" TagName="CreateCustomer" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CustManage %>" /></title>
    <script type="text/javascript">
        if (!parent.opener || parent.opener.closed) {
            window.open("/LoginPage.aspx", "_top");
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <div>
	    <uc1:CreateCustomer id="CreateCustomer1" runat="server">
        </uc1:CreateCustomer>
    </div>
    </form>
</body>
</html>
