<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Prints_PrintQuot" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td id="tdCompany" runat="server"></td></tr>
            <tr><td id="tdCompanyAddr" runat="server"></td></tr>
            <tr><td id="tdCompanyPhone" runat="server"></td></tr>
        </table>
        <table>
            <tr><td id="tdQuotNo" runat="server"></td><td id="tdQuotDate" runat="server"></td><td id="tdEmpName" runat="server"></td></tr>
            <tr><td id="tdCustKey" runat="server"></td><td id="tdCustName" runat="server"></td><td id="tdCustPhone" runat="server"></td></tr>
            <tr><td id="tdCustZip" runat="server"></td><td id="tdCustAddr" runat="server" colspan="2"></td></tr>
        </table>
        <asp:GridView ID="gv_Producets" runat="server" />
        <table>
            <tr><td id="tdTotalAmt" runat="server"></td></tr>
        </table>
    </form>
</body>
</html>
