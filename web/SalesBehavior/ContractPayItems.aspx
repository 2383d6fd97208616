<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ContractPayItems" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="ordertotal" runat="server" />
        <asp:HiddenField ID="hfCurrencyPrecision" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblPayPercent" runat="server" Lankey="SalesBehavior_Paypercent" /></td>
                <td><asp:TextBox ID="txtPayPercent" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblPayAcount" runat="server" Lankey="SalesBehavior_PayAcount" /></td>
                <td>
                    <st:NumberBox ID="txtPayAcount" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqPayAcount" runat="server" ControlToValidate="txtPayAcount" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblPayDate" runat="server" Lankey="SalesBehavior_PayDate" /></td>
                <td>
                    <ky:DatePicker ID="txtPayDate" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqPayDate" runat="server" ControlToValidate="txtPayDate" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
        </table>
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
