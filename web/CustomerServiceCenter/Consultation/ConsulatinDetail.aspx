<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Consultation_ConsulatinDetail" %>
<%@ Register Src="~/CustomerServiceCenter/Usercontrols/ConsulatinDetail.ascx" TagName="ConsulatinDetail" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_3141 %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:ConsulatinDetail ID="ConsulatinDetail1" runat="server" />
    </form>
</body>
</html>
