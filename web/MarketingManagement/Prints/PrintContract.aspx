<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="MarketingManagement_Prints_PrintContract" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnToExcel" runat="server" Text="<%$ Lang:COMMON_Markup_ExportToWord %>" CssClass="Button" style="color:Black;border-width:1px;border-style:solid;" OnClick="btnToExcel_Click" />
        <input class="input_button" id="btnprint" onclick="javascript:window.print()" style="height: 20px" type="button" value="<%= Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguage("COMMON_Button_Print") %>" />
        <table>
            <tr><td id="tdCompany" runat="server"></td></tr>
            <tr><td id="tdCompanyAddr" runat="server"></td></tr>
            <tr><td id="tdCompanyPhone" runat="server"></td></tr>
        </table>
        <table>
            <tr><td id="td_SC_NO" runat="server"></td><td id="td_SC_CONT_NAME" runat="server"></td></tr>
            <tr><td id="td_SC_SIGNED_DT" runat="server"></td><td id="td_SC_CONT_EFFE_DT" runat="server"></td></tr>
            <tr><td id="td_SC_SIGNED_EMP_NAME" runat="server"></td><td id="td_SC_SIGNED_AUTH_EMP_NAME" runat="server"></td></tr>
            <tr><td id="td_CUS_NM_LINE" runat="server"></td><td id="td_SC_SIGNED_ADDR" runat="server"></td></tr>
            <tr><td id="td_SRF_SUBJECT" runat="server"></td><td id="td_OrderNo" runat="server" align="left"></td></tr>
            <tr><td id="td_SC_TOTAL_AMT" runat="server"></td><td></td></tr>
            <tr><td id="td_SC_CONT_CONTENT" runat="server" colspan="2"></td></tr>
        </table>
        <asp:GridView ID="gv_Order" runat="server" />
        <table>
            <tr><td id="tdPayment" runat="server"></td></tr>
        </table>
    </form>
</body>
</html>
