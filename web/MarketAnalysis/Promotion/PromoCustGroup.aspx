<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Promotion_PromoCustGroup" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:KHQ %>" /></title>
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <script type="text/javascript">
        function Close() { window.close(); }
        function SaveClose() { window.returnValue = 1; window.close(); }
        function calTestCustCnt() {
            var cnt = parseInt(document.getElementById("hfCustGroupCustCnt").value) || 0;
            var pec = parseInt(document.getElementById("txtTestCustPec").value) || 0;
            document.getElementById("txtTestCustCnt").value = Math.round(pec / 100 * cnt);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfOldCustGroup" runat="server" />
        <asp:HiddenField ID="hfCustGroupKey" runat="server" />
        <asp:HiddenField ID="hfCustGroupCustCnt" runat="server" />
        <asp:HiddenField ID="hfCustGroupDesc" runat="server" />
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:KHQ %>" /></td>
                <td>
                    <asp:TextBox ID="txtCustGroupName" runat="server" ReadOnly="true" />
                    <asp:ImageButton ID="imgSelectCustGroup" runat="server" ImageUrl="~/images/search.gif" OnClick="imgSelectCustGroup_Click" AlternateText="<%$ Lang:MarketAnalysis_SelectCustGroup %>" />
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_TestStatus %>" /></td><td><asp:TextBox ID="txtStatus" runat="server" ReadOnly="true" /></td></tr>
            <tr id="trTestPec" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_TestPercent %>" />%</td>
                <td><asp:TextBox ID="txtTestCustPec" runat="server" /><asp:RequiredFieldValidator ID="rfvTestCustPec" runat="server" ControlToValidate="txtTestCustPec" Text="*" /></td>
            </tr>
            <tr id="trTestCustCnt" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_TestQty %>" /></td>
                <td><asp:TextBox ID="txtTestCustCnt" runat="server" /><asp:CompareValidator ID="cvCustCnt" runat="server" ControlToValidate="txtTestCustCnt" Operator="DataTypeCheck" Type="Integer" Text="*" /></td>
            </tr>
            <tr id="trTestStartDT" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_StartTime %>" /></td>
                <td><asp:TextBox ID="txtTestStartDT" runat="server" /><asp:RequiredFieldValidator ID="rfvTestStartDT" runat="server" ControlToValidate="txtTestStartDT" Text="*" /></td>
            </tr>
            <tr id="trTestEndDT" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndTime %>" /></td>
                <td><asp:TextBox ID="txtTestEndDT" runat="server" /><asp:RequiredFieldValidator ID="rfvTestEndDT" runat="server" ControlToValidate="txtTestEndDT" Text="*" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <input id="btnClose" runat="server" type="button" value="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
