<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlowAudit_Audit" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_ToAudit %>" /></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="FlowAudit_AuditObjectKey"></ky:KYlabel></td><td><asp:Label ID="lblNo" runat="server"></asp:Label> <asp:LinkButton ID="lbtnRecord" runat="server"></asp:LinkButton></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel2" runat="server" Lankey="FlowAudit_AuditNodeName"></ky:KYlabel></td><td><asp:Label ID="lblNode" runat="server"></asp:Label></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="FlowAudit_ToAudit"></ky:KYlabel></td><td><asp:RadioButtonList ID="rblResult" runat="server" RepeatDirection="Horizontal"></asp:RadioButtonList></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel4" runat="server" Lankey="SalesBehavior_Remark"></ky:KYlabel></td><td><asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        </table>
        <ky:KYButton ID="btnAudit" runat="server" OnClick="btnAudit_Click" />
        <asp:Button ID="btnClose" runat="server" />
    </form>
</body>
</html>
