<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="MarketingManagement_Prints_PrintOrder" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnToExcel" runat="server" Text="<%$ Lang:COMMON_Markup_ExportToExcel %>" CssClass="Button" style="color:Black;border-width:1px;border-style:solid;" OnClick="btnToExcel_Click" />
        <input class="input_button" id="btnprint" onclick="javascript:window.print()" style="height: 20px" type="button" value="<%= Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguage("COMMON_Button_Print") %>">
        <table>
            <tr><td id="tdCompany" runat="server"></td></tr>
            <tr><td id="tdCompanyAddr" runat="server"></td></tr>
            <tr><td id="tdCompanyPhone" runat="server"></td></tr>
        </table>
        <table>
            <tr><td id="tdOrderNo" runat="server" align="left"></td><td id="tdOrderEmpNo" runat="server"></td><td id="tdOrderDate" runat="server"></td></tr>
            <tr><td id="tdQuotNo" runat="server"></td><td id="tdCustName" runat="server"></td><td id="tdOrderStatus" runat="server"></td></tr>
            <tr><td id="tdRefNo" runat="server"></td><td id="tdCustAddr" runat="server"></td><td id="tdCustZip" runat="server"></td></tr>
            <tr><td id="tdPayTerm" runat="server"></td><td id="tdPay" runat="server"></td><td></td></tr>
        </table>
        <asp:GridView ID="gvOrderItem" runat="server" />
        <table>
            <tr><td id="tdTotalAmt" runat="server"></td></tr>
        </table>
    </form>
</body>
</html>
