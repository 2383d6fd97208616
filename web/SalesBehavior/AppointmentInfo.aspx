<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_AppointmentInfo" %>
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
        <input id="contactkey" runat="server" type="hidden" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="SalesBehavior_lblCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <asp:ImageButton ID="btnSearchCust" runat="server" ImageUrl="~/images/search.gif" OnClick="btnSearchCust_Click" CausesValidation="false" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" />
                    <ky:KYRequiredFieldValidator ID="rvfCustName" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblSalesman" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td>
                    <asp:DropDownList ID="ddlSales" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSales_onchange" />
                    <asp:TextBox ID="txtsale" runat="server" Visible="false" />
                    <ky:KYRequiredFieldValidator ID="reqsales" runat="server" ControlToValidate="ddlSales" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblOpportunity" runat="server" Lankey="SalesBehavior_Opportunity" /></td>
                <td>
                    <asp:DropDownList ID="ddlOppor" runat="server" />
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_NewOpportunity %>" /><asp:TextBox ID="txtOppor" runat="server" />
                    <ky:KYImageButton ID="ibtnOpporNew" runat="server" ImageUrl="~/images/add.gif" OnClick="ibtnOpporNew_Click" CausesValidation="false" AlternateText="<%$ Lang:COMMON_Markup_NewOpportunity %>" />
                </td>
                <td><ky:KYlabel ID="lblContact" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:DropDownList ID="ddlContact" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTel" runat="server" Lankey="SalesBehavior_lblTel" /></td>
                <td><asp:TextBox ID="txtTel" runat="server" /></td>
                <td><ky:KYlabel ID="lblAddr" runat="server" Lankey="SalesBehavior_lblAddr" /></td>
                <td><asp:TextBox ID="txtAddress" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTatchType" runat="server" Lankey="SalesBehavior_Visittype" /></td>
                <td><asp:DropDownList ID="ddlTatchType" runat="server" /></td>
                <td><ky:KYlabel ID="lblPlanTime" runat="server" Lankey="SalesBehavior_PlannedTime" /></td>
                <td>
                    <ky:DatePicker ID="txtPlanTime" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqPlanTime" runat="server" ControlToValidate="txtPlanTime" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblSubject" runat="server" Lankey="SalesBehavior_Subject" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtSubject" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqSubject" runat="server" ControlToValidate="txtSubject" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblContent" runat="server" Lankey="SalesBehavior_Description" /></td>
                <td colspan="3"><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td>
            </tr>
            <tr>
                <td colspan="4">
                    <asp:CheckBox ID="cbAddTits" runat="server" Text="<%$ Lang:COMMON_Markup_MessageReminder %>" />
                    <asp:CheckBox ID="chstatus" runat="server" Text="<%$ Lang:SalesBehavior_Completed %>" />
                </td>
            </tr>
        </table>
        <ky:KYlabel ID="MessageInfo" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnNewVisit" runat="server" Text="<%$ Lang:COMMON_Markup_FollowUpContact %>" CausesValidation="false" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
