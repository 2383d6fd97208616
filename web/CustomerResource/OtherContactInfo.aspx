<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_OtherContactInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><ky:KYlabel ID="KYlabel4" runat="server" Lankey="MarketAnalysis_Contact"></ky:KYlabel></td><td><asp:DropDownList ID="ddlContactMethod" runat="server"></asp:DropDownList></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel8" runat="server" Lankey="MarketAnalysis_ContactContent"></ky:KYlabel></td><td><asp:TextBox ID="txtInfo" runat="server"></asp:TextBox>
                <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtInfo" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        <asp:HiddenField ID="hfOptype" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
    </form>
</body>
</html>
