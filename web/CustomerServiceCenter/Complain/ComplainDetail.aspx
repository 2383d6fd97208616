<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Complain_ComplainDetail" %>
<%@ Register Src="~/CustomerServiceCenter/Usercontrols/ComplainDetail.ascx" TagName="ComplainDetail" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_ComplainDetail %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:ComplainDetail ID="ComplainDetail1" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" OnClientClick="window.close();return false;" />
    </form>
</body>
</html>
