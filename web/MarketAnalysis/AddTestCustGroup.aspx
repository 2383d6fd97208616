<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_AddTestCustGroup" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_CustomerGroupName %>" /></td>
                <td>
                    <asp:TextBox ID="txtCustGroupName" runat="server"></asp:TextBox>
                    <asp:HiddenField ID="hdfCustGroupCustCount" runat="server" />
                    <asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" OnClick="ibtnSearch_Click" AlternateText="<%$ Lang:MarketAnalysis_SelectCustGroup %>" />
                    <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtCustGroupName" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator>
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_TestPercent %>" /></td>
                <td>
                    <asp:TextBox ID="txtTestPercent" runat="server"></asp:TextBox>%
                    <ky:KYRequiredFieldValidator ID="Req2" runat="server" ControlToValidate="txtTestPercent" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator>
                    <ky:KYRegularExpressionValidator ID="RegEx1" runat="server" ControlToValidate="txtTestPercent" ErrorMessage="*" EnableClientScript="false"></ky:KYRegularExpressionValidator>
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_TestQty %>" /></td><td><asp:TextBox ID="txtTestQty" runat="server" ReadOnly="true"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td>
                <td><ky:DatePicker ID="txtStartDate" runat="server" /><ky:KYRequiredFieldValidator ID="Req3" runat="server" ControlToValidate="txtStartDate" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /></td>
                <td><ky:DatePicker ID="txtEndDate" runat="server" /><ky:KYRequiredFieldValidator ID="Req4" runat="server" ControlToValidate="txtEndDate" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_TestStatus %>" /></td><td><asp:TextBox ID="txtTestStatus" runat="server" ReadOnly="true"></asp:TextBox><asp:HiddenField ID="hdfTestStatusCD" runat="server" Value="0" /></td>
            </tr>
        </table>
        <ky:KYButton ID="btnOK" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOK_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" />
    </form>
</body>
</html>
