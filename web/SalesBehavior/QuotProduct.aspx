<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_QuotProduct" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfChk" runat="server" />
        <asp:HiddenField ID="hfNote" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblPartNumber" runat="server" Lankey="SalesBehavior_PartNumber" /></td>
                <td><asp:TextBox ID="txtPartNumber" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="SalesBehavior_ProductName" /></td>
                <td>
                    <asp:TextBox ID="txtproductname" runat="server" />
                    <asp:Button ID="btnSearchProd" runat="server" Text="..." />
                    <ky:KYRequiredFieldValidator ID="Required1" runat="server" ControlToValidate="txtproductname" Text="*" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="SystemSetting_ProductSize" /></td>
                <td><asp:TextBox ID="txtProductSpec" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblPrice" runat="server" Lankey="SalesBehavior_UnitPrice" /></td>
                <td>
                    <st:NumberBox ID="txtPrice" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqPrice" runat="server" ControlToValidate="txtPrice" Text="*" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel2" runat="server" Lankey="SalesBehavior_Unit" /></td>
                <td><asp:TextBox ID="txtunit" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblQty" runat="server" Lankey="SalesBehavior_Qty" /></td>
                <td>
                    <asp:TextBox ID="txtQty" runat="server" />
                    <ky:KYRegularExpressionValidator ID="vailqty" runat="server" ControlToValidate="txtQty" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblInstruction" runat="server" Lankey="SalesBehavior_Instruction" /></td>
                <td><asp:TextBox ID="txtInstruction" runat="server" TextMode="MultiLine" /></td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" />
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
