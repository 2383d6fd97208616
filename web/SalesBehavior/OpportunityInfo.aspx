<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_OpportunityInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server" visible="false">
            <ky:KYHyperLink ID="btnEdit" runat="server" ImageUrl="~/images/edit.png" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <input id="CID" runat="server" type="hidden" />
        <input id="valHid" runat="server" type="hidden" />
        <input id="Relationid" runat="server" type="hidden" />
        <asp:HiddenField ID="hfSrKey" runat="server" />
        <asp:HiddenField ID="hfLostWarnMsg" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblSubject" runat="server" Lankey="SalesBehavior_OpportunitySubject" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtSubject" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Required1" runat="server" ControlToValidate="txtSubject" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="SalesBehavior_lblCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <asp:ImageButton ID="btnSearchCust" runat="server" ImageUrl="~/images/search.gif" OnClick="btnSearchCust_Click" CausesValidation="false" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" />
                    <ky:KYRequiredFieldValidator ID="Required2" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblContact" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:TextBox ID="txtContact" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTel" runat="server" Lankey="SalesBehavior_lblTel" /></td>
                <td><asp:TextBox ID="txtTel" runat="server" /></td>
                <td><ky:KYlabel ID="lblAddr" runat="server" Lankey="SalesBehavior_lblAddr" /></td>
                <td><asp:TextBox ID="txtAddr" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel2" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td>
                    <asp:DropDownList ID="ddlSales" runat="server" />
                    <asp:TextBox ID="txtRelationMgr" runat="server" style="display:none" />
                    <ky:KYRequiredFieldValidator ID="Required3" runat="server" ControlToValidate="ddlSales" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblImportLv" runat="server" Lankey="SalesBehavior_ImportLv" /></td>
                <td><asp:DropDownList ID="ddlImportLv" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblIntention" runat="server" Lankey="SalesBehavior_Intention" /></td>
                <td colspan="3"><asp:TextBox ID="txtIntention" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblDescription" runat="server" Lankey="SalesBehavior_Description" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" />
                    <ky:KYlabel ID="Limitlen" runat="server" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblEstdAmount" runat="server" Lankey="SalesBehavior_EstdAmount" /></td>
                <td><st:NumberBox ID="txtEstdAmount" runat="server" /></td>
                <td><ky:KYlabel ID="lblEstdSuccess" runat="server" Lankey="SalesBehavior_EstdSuccess" /></td>
                <td>
                    <asp:TextBox ID="txtEstdSuccess" runat="server" />
                    <ky:KYRangeValidator ID="KYRange" runat="server" ControlToValidate="txtEstdSuccess" Type="Integer" MinimumValue="0" MaximumValue="100" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblPresentStage" runat="server" Lankey="SalesBehavior_SalesStage" /></td>
                <td><asp:DropDownList ID="ddlPresentStage" runat="server" /></td>
                <td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="SalesBehavior_FinishStatus" /></td>
                <td id="trStatus" runat="server"><asp:DropDownList ID="drpStatus" runat="server" Visible="false" /></td>
            </tr>
            <tr id="trRemark" runat="server" style="display:none">
                <td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="SalesBehavior_Remark" /></td>
                <td colspan="3"><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" /></td>
            </tr>
        </table>
        <ky:KYlabel ID="MessageInfo" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnLost" runat="server" Text="<%$ Lang:流失 %>" Visible="false" OnClick="btnLost_Click" OnClientClick="return confirm(document.getElementById('hfLostWarnMsg').value) && window.showModalDialog('LostReason.aspx?srKey=' + document.getElementById('hfSrKey').value, window, 'dialogWidth:420px;dialogHeight:260px;') == 1;" CausesValidation="false" />
            <ky:KYButton ID="btnAppiontment" runat="server" Text="<%$ Lang:HandingEvent_Appointment %>" Visible="false" OnClick="btnAppiontment_Click" CausesValidation="false" />
            <ky:KYButton ID="btnnewprice" runat="server" Text="<%$ Lang:报价 %>" Visible="false" OnClick="btnnewprice_Click" CausesValidation="false" />
            <ky:KYButton ID="lnkRelateActivity" runat="server" Text="<%$ Lang:SalesBehavior_RelateActivity %>" CausesValidation="false" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
