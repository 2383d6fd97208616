<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ActivityOpinion" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Opinion %>" /><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="8" Width="95%" />
        </div>
        <ky:KYlabel ID="lblMsg" runat="server" ForeColor="Red" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        </div>
    </form>
</body>
</html>
