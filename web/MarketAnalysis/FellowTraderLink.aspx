<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_FellowTraderLink" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_Contact %>" /></td>
                <td><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_ContactContent %>" /></td>
                <td>
                    <asp:TextBox ID="txtValue" runat="server" MaxLength="100"></asp:TextBox>
                    <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtValue" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator>
                </td>
            </tr>
        </table>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <input runat="server" type="button" value="<%$ Lang:COMMON_Button_Close %>" onclick="window.close();" />
    </form>
</body>
</html>
