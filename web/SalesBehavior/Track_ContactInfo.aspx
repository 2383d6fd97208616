<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Track_ContactInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server" visible="false">
            <ky:KYHyperLink ID="btnEdit" runat="server" ImageUrl="~/images/edit.png" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <input id="CID" runat="server" type="hidden" />
        <input id="chanceID" runat="server" type="hidden" />
        <asp:HiddenField ID="hfFlag" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblVisitDate" runat="server" Lankey="SalesBehavior_VisitDate" /></td>
                <td>
                    <ky:DatePicker ID="txtVisitDate" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtVisitDate" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="SalesBehavior_lblCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <asp:ImageButton ID="btnCustomerSelect" runat="server" ImageUrl="~/images/search.gif" OnClick="btnCustomerSelect_Click" CausesValidation="false" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" />
                    <ky:KYRequiredFieldValidator ID="Req2" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblOpportunity" runat="server" Lankey="SalesBehavior_Opportunity" /></td>
                <td>
                    <asp:DropDownList ID="ddlOppor" runat="server" />
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_NewOpportunity %>" /><asp:TextBox ID="txtOppor" runat="server" />
                    <ky:KYImageButton ID="ibtnOpporNew" runat="server" ImageUrl="~/images/add.gif" OnClick="ibtnOpporNew_Click" CausesValidation="false" AlternateText="<%$ Lang:COMMON_Markup_NewOpportunity %>" />
                </td>
                <td><ky:KYlabel ID="lblVisitor" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td>
                    <asp:TextBox ID="txtVisitor" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Req4" runat="server" ControlToValidate="txtVisitor" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblContactMethod" runat="server" Lankey="SalesBehavior_ContactMethod" /></td>
                <td><asp:DropDownList ID="drpContactMethod" runat="server" /></td>
                <td><ky:KYlabel ID="lblSalesman" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td>
                    <asp:DropDownList ID="ddlSales" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSales_SelectedIndexChanged" />
                    <asp:TextBox ID="txtSalesman" runat="server" Visible="false" />
                    <ky:KYRequiredFieldValidator ID="reqsales" runat="server" ControlToValidate="ddlSales" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblNextAction" runat="server" Lankey="SalesBehavior_NextAction" /></td>
                <td><asp:DropDownList ID="drpNextAction" runat="server" /></td>
                <td><ky:KYlabel ID="lblActionDate" runat="server" Lankey="SalesBehavior_ActionDate" /></td>
                <td><ky:DatePicker ID="txtActionDate" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="SalesBehavior_VisitSubject" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtVisitSubject" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Req6" runat="server" ControlToValidate="txtVisitSubject" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblVisitContent" runat="server" Lankey="SalesBehavior_VisitContent" /></td>
                <td colspan="3">
                    <asp:TextBox ID="TxtVisitContent" runat="server" TextMode="MultiLine" />
                    <ky:KYlabel ID="lmtlength" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Req7" runat="server" ControlToValidate="TxtVisitContent" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblCustRequirement" runat="server" Lankey="SalesBehavior_CustRequirement" /></td>
                <td colspan="3">
                    <asp:TextBox ID="CustRequirement" runat="server" TextMode="MultiLine" />
                    <ky:KYlabel ID="Limitlen" runat="server" />
                </td>
            </tr>
        </table>
        <ky:KYlabel ID="MessageInfo" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnnewprice" runat="server" Text="<%$ Lang:报价 %>" CausesValidation="false" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
