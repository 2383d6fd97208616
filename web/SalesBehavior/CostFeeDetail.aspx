<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_CostFeeDetail" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input id="CID" runat="server" type="hidden" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblCust" runat="server" Lankey="SalesBehavior_FeeRelationCust" /></td>
                <td>
                    <asp:TextBox ID="txtcust" runat="server" />
                    <ky:KYButton ID="btnSeachCust" runat="server" Text="..." OnClick="btnSeachCust_Click" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblContract" runat="server" Lankey="SalesBehavior_ContractNo" /></td>
                <td>
                    <asp:TextBox ID="txtContractNo" runat="server" />
                    <ky:KYButton ID="btnSearchContract" runat="server" Text="..." OnClick="btnSearchContract_Click" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblOpp" runat="server" Lankey="SalesBehavior_Opportunity" /></td>
                <td>
                    <asp:DropDownList ID="ddlopp" runat="server" />
                    <asp:ImageButton ID="ibtnOpporNew" runat="server" ImageUrl="~/images/add.gif" OnClick="ibtnOpporNew_Click" AlternateText="<%$ Lang:COMMON_Markup_NewOpportunity %>" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblFeeType" runat="server" Lankey="SalesBehavior_FeeTpye" /></td>
                <td><asp:DropDownList ID="ddlfeetype" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblFee" runat="server" Lankey="SalesBehavior_FeeExpense" /></td>
                <td><st:NumberBox ID="txtfee" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblDate" runat="server" Lankey="SalesBehavior_FeeOcccurDT" /></td>
                <td><asp:TextBox ID="txtoccurDate" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblDetail" runat="server" Lankey="SalesBehavior_FeeDetailDescription" /></td>
                <td><asp:TextBox ID="txtfeedetail" runat="server" TextMode="MultiLine" /></td>
            </tr>
        </table>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" />
    </form>
</body>
</html>
