<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlowAudit_ReAudit" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:Audit_Reaudit %>" /></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Remark %>" /> <asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine"></asp:TextBox>
        <ky:KYButton ID="btnReject" runat="server" Text="<%$ Lang:Audit_Reaudit %>" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" />
    </form>
</body>
</html>
