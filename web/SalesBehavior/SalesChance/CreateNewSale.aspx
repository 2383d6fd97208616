<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesChance_CreateNewSale" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:XSJH %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">
        function DisableCreateSale() { document.getElementById("btnAdd").disabled = true; }
        function ShowConform(message) { if (message != "") alert(message); window.returnValue = 1; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunityNo %>" /></td><td><asp:TextBox ID="txtChanceNumber" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunitySubject %>" /></td>
                <td><asp:TextBox ID="txtTheme" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTheme" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td>
                <td><asp:DropDownList ID="ddlCustomer" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustomer_SelectedIndexChanged" />
                    <asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" OnClick="ibtnSearch_Click" CausesValidation="false" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" />
                    <asp:CustomValidator ID="CustomValidator1" runat="server" Text="*" /></td>
            </tr>
        </table>
        <table id="htmTableInfo" runat="server">
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:Label ID="lblLinkMan" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:Label ID="lblTel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblAddr %>" /></td><td><asp:Label ID="lblAddress" runat="server" /></td><td><asp:Label ID="lblType" runat="server" /></td><td><asp:Label ID="lblForm" runat="server" /></td></tr>
        </table>
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Owner %>" /></td>
                <td><asp:TextBox ID="txtAdscription" runat="server" ReadOnly="true" /><input id="hidEmployeeID" type="hidden" runat="server" />
                    <asp:Button ID="btnAssign" runat="server" Text="<%$ Lang:ZP %>" OnClick="btnAssign_Click" CausesValidation="false" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Intention %>" /></td>
                <td><asp:TextBox ID="txtWill" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtWill" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunityDescription %>" /></td>
                <td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDescription" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Importance %>" /></td><td><asp:DropDownList ID="ddlImportance" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_EstdAmount %>" /></td>
                <td><asp:TextBox ID="txtIntending" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtIntending" Text="*" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtIntending" ValidationExpression="\d+(\.\d+)?" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Probability %>" /></td>
                <td><asp:TextBox ID="txtPercent" runat="server" /> %
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtPercent" Text="*" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtPercent" ValidationExpression="\d{1,2}|100" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_SalesStage %>" /></td><td><asp:DropDownList ID="ddlPhase" runat="server" /></td>
            </tr>
        </table>
        <uc1:EditInfo ID="EditInfo1" runat="server" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnAdd_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" CausesValidation="false" />
        <input id="btnTrace" type="button" runat="server" value="<%$ Lang:COMMON_Markup_NewFollowUp %>" visible="false" />
        <input id="btnQuotation" type="button" runat="server" value="<%$ Lang:COMMON_Markup_NewQuotation %>" visible="false" />
        <input id="btnOrder" type="button" runat="server" value="<%$ Lang:COMMON_Markup_NewOrder %>" visible="false" />
    </form>
</body>
</html>
