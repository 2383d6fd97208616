<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_FellowTraderPloy" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_PloyTitle %>" /></td>
                <td>
                    <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
                    <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtTitle" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator>
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_HoldDate %>" /></td><td><ky:DatePicker ID="txtDate" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_HoldPlace %>" /></td><td><asp:TextBox ID="txtPlace" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:负责人 %>" /></td><td><asp:TextBox ID="txtPrincipal" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ActType %>" /></td><td><asp:TextBox ID="txtClass" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_PloyContent %>" /></td><td><asp:TextBox ID="txtText" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_PloyEffect %>" /></td><td><asp:TextBox ID="txtResult" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        </table>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <input runat="server" type="button" value="<%$ Lang:COMMON_Button_Close %>" onclick="window.close();" />
    </form>
</body>
</html>
