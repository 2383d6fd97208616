<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SystemInit" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYlabel ID="lblWait" runat="server" />
        <table>
            <tr><td><input type="checkbox" id="Customer" runat="server" /><ky:KYlabel ID="KYlabel6" runat="server" Lankey="SMENUFUNC_MENUTEXT_2" /></td></tr>
            <tr><td><input type="checkbox" id="CustService" runat="server" /><ky:KYlabel ID="KYlabel11" runat="server" Lankey="SMENUFUNC_MENUTEXT_6" /></td></tr>
            <tr><td><input type="checkbox" id="chkActivity" runat="server" /><ky:KYlabel ID="KYlabel1" runat="server" Lankey="HandingEvent_Activity" /></td></tr>
            <tr><td><input type="checkbox" id="Sales" runat="server" /><ky:KYlabel ID="KYlabel8" runat="server" Lankey="SMENUFUNC_MENUTEXT_3" /></td></tr>
            <tr id="t_Analysis" runat="server"><td><input type="checkbox" id="MarketingAnalysis" runat="server" /><ky:KYlabel ID="KYlabel2" runat="server" Lankey="SMENUFUNC_MENUTEXT_5" /></td></tr>
            <tr><td><input type="checkbox" id="Office" runat="server" /><ky:KYlabel ID="KYlabel3" runat="server" Lankey="SMENUFUNC_MENUTEXT_1" /></td></tr>
            <tr><td><input type="checkbox" id="SystemSetting" runat="server" /><ky:KYlabel ID="KYlabel4" runat="server" Lankey="全部" /></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel5" runat="server" /><ky:KYlabel ID="KYlabel7" runat="server" />
                <asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox>
                <ky:KYRequiredFieldValidator ID="rfvPsd" runat="server" ControlToValidate="txtPassword" Text="*" ForeColor="Red" /></td></tr>
            <tr><td id="tdMsg" runat="server"><asp:Label ID="LbMsg" runat="server"></asp:Label></td></tr>
        </table>
        <ky:KYButton ID="btnInit_Sub" runat="server" Text="<%$ Lang:COMMON_Markup_Initialize %>" OnClick="btnInit_Click" Visible="false" />
        <ky:KYButton ID="btnInit" runat="server" Text="<%$ Lang:COMMON_Markup_Initialize %>" OnClick="btnInit_Click" OnClientClick="if (!ShowConfirm('form1', document.getElementById('hfConfirmMsg').value, document.getElementById('hfSRmsg').value)) return false;" />
        <ky:KYButton ID="btnChangePassword" runat="server" Text="<%$ Lang:COMMON_Button_ChangeExecutePassword %>" CausesValidation="false" />
        <asp:HiddenField ID="hfSRmsg" runat="server" />
        <asp:HiddenField ID="hfConfirmMsg" runat="server" />
    </form>
</body>
</html>
