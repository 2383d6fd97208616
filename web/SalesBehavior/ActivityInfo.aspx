<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ActivityInfo" %>
<%@ Register Src="~/Usercontrols/AttachFile.ascx" TagName="AttachFile" TagPrefix="uc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls.CustomSearch" TagPrefix="kc" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server" visible="false">
            <ky:KYHyperLink ID="btnEdit" runat="server" ImageUrl="~/images/edit.png" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <asp:HiddenField ID="hfCustKey" runat="server" />
        <asp:HiddenField ID="hfCCMKey" runat="server" />
        <asp:HiddenField ID="hfAssignEmpNo" runat="server" />
        <asp:HiddenField ID="hfOriginalAssignNo" runat="server" />
        <asp:HiddenField ID="hfCreateBy" runat="server" />
        <asp:HiddenField ID="hfRelataModuleID" runat="server" />
        <asp:HiddenField ID="hfActContactDesc" runat="server" />
        <asp:HiddenField ID="hfActRelateKey" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblSubject" runat="server" Lankey="SalesBehavior_ActType" /></td>
                <td><asp:DropDownList ID="drpActType" runat="server" /></td>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="SalesBehavior_ActKey" /></td>
                <td><asp:TextBox ID="txtActKey" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblContact" runat="server" Lankey="SalesBehavior_ActSubject" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtActSubject" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Required1" runat="server" ControlToValidate="txtActSubject" Text="*" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="SalesBehavior_Description" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtActDescription" runat="server" TextMode="MultiLine" />
                    <ky:KYlabel ID="Limitlen" runat="server" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="SalesBehavior_lblCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <asp:Button ID="btnSearchCust" runat="server" Text="..." />
                </td>
                <td><ky:KYlabel ID="KYlabel4" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:DropDownList ID="drpContactName" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel5" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td>
                    <asp:TextBox ID="txtAssignTo" runat="server" />
                    <asp:Button ID="btnAssignTo" runat="server" Text="..." />
                    <ky:KYRequiredFieldValidator ID="reqAssignTo" runat="server" ControlToValidate="txtAssignTo" Text="*" />
                </td>
                <td><ky:KYlabel ID="KYlabel2" runat="server" Lankey="SalesBehavior_FinishStatus" /></td>
                <td><asp:DropDownList ID="drpActStatus" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblContactMode" runat="server" Text="<%$ Lang:SalesBehavior_ContactMethod %>" /></td>
                <td>
                    <asp:DropDownList ID="drpActContactMode" runat="server" />
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactMethodDetail %>" /><asp:TextBox ID="txtActContactDesc" runat="server" />
                </td>
                <td><asp:Label ID="txt" runat="server" Text="<%$ Lang:Activity_RelateModule_CD_DESC %>" /></td>
                <td>
                    <asp:TextBox ID="txtRelateModuleName" runat="server" />
                    <asp:Button ID="btnSearchRelateModule" runat="server" Text="..." />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTel" runat="server" Lankey="SalesBehavior_ActPlanStartDt" /></td>
                <td><ky:DatePicker ID="txtActPlanStartDt" runat="server" /></td>
                <td colspan="2">
                    <asp:CheckBox ID="chkRemind" runat="server" />
                    <kc:KYNumberBox ID="txtRemindValue" runat="server" />
                    <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Unit %>" /><asp:DropDownList ID="drpRemindType" runat="server" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel6" runat="server" Lankey="SalesBehavior_ActPlanEndDt" /></td>
                <td><ky:DatePicker ID="txtActPlanEndDt" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel7" runat="server" Lankey="SalesBehavior_ActRealStartDt" /></td>
                <td><ky:DatePicker ID="txtActRealStartDt" runat="server" /></td>
                <td><ky:KYlabel ID="KYlabel8" runat="server" Lankey="SalesBehavior_ActRealEndDt" /></td>
                <td><ky:DatePicker ID="txtActRealEndDt" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel12" runat="server" Lankey="COMMON_LABEL_EMP_SELECT" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtSendTo" runat="server" />
                    <asp:Button ID="btnSearchEmp" runat="server" Text="..." />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel9" runat="server" Lankey="SalesBehavior_Remark" /></td>
                <td colspan="3">
                    <ky:KYlabel ID="KYlabel10" runat="server" />
                    <asp:TextBox ID="txtActRemarks" runat="server" TextMode="MultiLine" />
                </td>
            </tr>
            <tr id="trAttachAdd" runat="server">
                <td><ky:KYlabel ID="lblRelatedFile" runat="server" Lankey="SalesBehavior_AttachmentName" /></td>
                <td colspan="3"><uc1:AttachFile ID="AttachFile" runat="server" /></td>
            </tr>
        </table>
        <ky:KYlabel ID="KYlabel11" runat="server" />
        <asp:Repeater ID="rptOpinion" runat="server" OnItemDataBound="rptOpinion_ItemDataBound">
            <ItemTemplate>
                <div>
                    <asp:HiddenField ID="hfAoKey" runat="server" Value='<%# Eval("AoKey") %>' />
                    <asp:HiddenField ID="hfAoCreateBy" runat="server" Value='<%# Eval("AoCreateBy") %>' />
                    <%# System.Web.HttpUtility.HtmlEncode(Convert.ToString(Eval("AoContent"))) %>
                    (<%# Eval("AoCreateDt", "{0:yyyy-MM-dd HH:mm}") %>)
                    <asp:LinkButton ID="lnkEditOpinion" runat="server" Visible="false" Text="..." OnClick="btnEdit_Click" />
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <uc1:EditInfo ID="custEdit" runat="server" />
        <asp:Label ID="lblMsg" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" />
            <ky:KYButton ID="btnSaveNext" runat="server" Text="<%$ Lang:COMMON_Markup_SaveAndNew %>" />
            <ky:KYButton ID="btnAddOpinion" runat="server" Text="<%$ Lang:COMMON_Markup_Opinion %>" Visible="false" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        </div>
    </form>
</body>
</html>
