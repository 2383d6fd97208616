<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="CustomerService_RequestInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/Region.js"></script>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server"><ky:KYHyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>" /></div>
        <input id="hdnCustKey" runat="server" type="hidden" />
        <input id="hdnCountry" runat="server" type="hidden" />
        <input id="hdnProvince" runat="server" type="hidden" />
        <input id="hdnCity" runat="server" type="hidden" />
        <input id="hdnProdNo" runat="server" type="hidden" />
        <input id="hdnCreator" runat="server" type="hidden" />
        <asp:HiddenField ID="hfStatus" runat="server" />
        <asp:HiddenField ID="hfItemNo" runat="server" />
        <asp:HiddenField ID="hfMsg" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="KYlabel12" runat="server" Lankey="CustomerService_RequestTime" /></td>
                <td><ky:DatePicker ID="txtApplyDate" runat="server" />
                    <ky:KYRequiredFieldValidator ID="rdvApplyDT" runat="server" ControlToValidate="txtApplyDate" ErrorMessage="*" EnableClientScript="false" /></td>
                <td><ky:KYlabel ID="lblNo" runat="server" Lankey="CustomerService_No" /></td>
                <td><asp:TextBox ID="txtNo" runat="server" ReadOnly="true" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel10" runat="server" Lankey="CustomerService_RequestType" /></td>
                <td><asp:DropDownList ID="ddlRequireType" runat="server" /></td>
            </tr>
            <tr>
                <td colspan="4"><ky:KYlabel ID="lblBasicInfo" runat="server" Lankey="CustomerResource_CustomerInfo" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblName" runat="server" Lankey="CustomerService_CustName" /></td>
                <td><asp:TextBox ID="txtCustName" runat="server" />
                    <asp:Button ID="btnSearchCust" runat="server" Text="..." OnClick="btnSearchCust_Click" CausesValidation="false" />
                    <ky:KYRequiredFieldValidator ID="rdvCustName" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" EnableClientScript="false" /></td>
                <td><ky:KYlabel ID="lblNickName" runat="server" Lankey="SETWINDOW_SW_NAME_10020_4" /></td>
                <td><asp:TextBox ID="txtCustTel" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblNative" runat="server" Text="Email" /></td>
                <td><asp:TextBox ID="txtCustEmail" runat="server" />
                    <ky:KYRegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtCustEmail" ErrorMessage="*" EnableClientScript="false"
                        ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></td>
                <td><ky:KYlabel ID="lblBirthday" runat="server" Lankey="Cust_Import_Col_CCM_NAME" /></td>
                <td><asp:TextBox ID="txtConactMan" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblPost" runat="server" Lankey="SystemSetting_Country" /></td>
                <td><asp:DropDownList ID="ddlCountry" runat="server" /></td>
                <td><ky:KYlabel ID="lblAuthLevel" runat="server" Lankey="SystemSetting_Province" /></td>
                <td><asp:DropDownList ID="ddlProvince" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblCity" runat="server" Lankey="SystemSetting_City" /></td>
                <td><asp:DropDownList ID="ddlCity" runat="server" /></td>
                <td><ky:KYlabel ID="lblDisability" runat="server" Lankey="SalesBehavior_lblAddr" /></td>
                <td><asp:TextBox ID="txtCustAddress" runat="server" /></td>
            </tr>
            <tr>
                <td colspan="4"><ky:KYlabel ID="lblContactInfo" runat="server" Lankey="COMMON_Markup_ConsultationInformation" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblAreaCode" runat="server" Lankey="产品" /></td>
                <td><asp:TextBox ID="txtProductName" runat="server" />
                    <asp:Button ID="btnSearchProduct" runat="server" Text="..." CausesValidation="false" /></td>
                <td><ky:KYlabel ID="lblMSN" runat="server" Lankey="SalesBehavior_Qty" /></td>
                <td><asp:TextBox ID="txtQty" runat="server" />
                    <ky:KYRegularExpressionValidator ID="vailqty" runat="server" ControlToValidate="txtQty" ErrorMessage="*" EnableClientScript="false" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="COMMON_LABEL_ProductClass" /></td>
                <td><asp:DropDownList ID="ddlProduct" runat="server" /></td>
                <td><ky:KYlabel ID="KYlabel5" runat="server" Lankey="SalesBehavior_ProductNO" /></td>
                <td><asp:TextBox ID="txtPN" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblType" runat="server" Lankey="COMMON_Markup_ProblemType" /></td>
                <td><asp:DropDownList ID="ddlProblemType" runat="server" /></td>
                <td><ky:KYlabel ID="KYlabel9" runat="server" Lankey="Studio_Source" /></td>
                <td><asp:DropDownList ID="ddlSource" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel2" runat="server" Lankey="SalesBehavior_Subject" /><ky:KYlabel ID="lblRemarksInfo" runat="server" /></td>
                <td colspan="3"><asp:TextBox ID="txtSummar" runat="server" />
                    <ky:KYRequiredFieldValidator ID="rdvSummar" runat="server" ControlToValidate="txtSummar" ErrorMessage="*" EnableClientScript="false" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblProblemDesc" runat="server" Lankey="COMMON_Markup_ProblemDescription" /><ky:KYlabel ID="lblLimitLenth" runat="server" /></td>
                <td colspan="3"><asp:TextBox ID="txtDesc" runat="server" TextMode="MultiLine" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblRelatedFile" runat="server" Lankey="FlowAudit_Attachment" /></td>
                <td colspan="3">
                    <asp:FileUpload ID="RelatedFile" runat="server" />
                    <ky:KYButton ID="btnUpload" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btnUpload_Click" CausesValidation="false" />
                    <ky:KYlabel ID="filelen" runat="server" />
                    <ky:KYlabel ID="lblFileUp" runat="server" />
                    <ky:KYGridView ID="gvAttachment" runat="server" AutoGenerateColumns="False">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField>
                                <ItemTemplate>
                                    <asp:HyperLink ID="hlFile" runat="server" Text='<%# Eval("AT_FILE_NAME") %>' NavigateUrl='<%# "~/" + Eval("AT_FILE_URL") %>' Target="_blank" />
                                    <asp:HiddenField ID="hfAttKey" runat="server" Value='<%# Eval("AT_ID") %>' />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField>
                                <ItemTemplate><asp:LinkButton ID="lbtdelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="lbtdelete_Click" CausesValidation="false" /></ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </ky:KYGridView>
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel7" runat="server" Lankey="CustomerService_AskCreator" /></td>
                <td><asp:TextBox ID="txtcreator" runat="server" ReadOnly="true" /></td>
                <td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="COMMON_Markup_CurrentHandler" /></td>
                <td><asp:TextBox ID="txtCurrProcesser" runat="server" ReadOnly="true" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel6" runat="server" Lankey="SalesBehavior_Status" /></td>
                <td><asp:DropDownList ID="ddlStatus" runat="server" /></td>
            </tr>
        </table>
        <ky:KYlabel ID="KYlabel4" runat="server" Lankey="COMMON_Markup_ProcessingRecords" />
        <ky:KYGridView ID="gvdealwith" runat="server" AutoGenerateColumns="False">
            <Columns>
                <asp:BoundField DataField="REV_DEALWITH_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="REV_DEALWITH_NAME" />
                <asp:BoundField DataField="REV_RESULT_TYPE_NAME" />
                <asp:BoundField DataField="REV_RESULT" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnProcess" runat="server" Text="<%$ Lang:处理 %>" OnClick="btnProcess_Click" CausesValidation="false" />
            <ky:KYButton ID="btnVisit" runat="server" Text="<%$ Lang:回访 %>" OnClick="btnVisit_Click" CausesValidation="false" />
            <ky:KYButton ID="btnChangeProduct" runat="server" Text="<%$ Lang:COMMON_LABLE_PRODUCT_REPLACE %>" OnClick="btnChangeProduct_Click" CausesValidation="false" />
            <asp:Label ID="lblMsg" runat="server" />
            <ky:KYButton ID="btnSaveAttachment" runat="server" Text="<%$ Lang:COMMON_Markup_SaveAttachment %>" OnClick="btnSaveAttachment_Click" CausesValidation="false" />
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnReopen" runat="server" Text="<%$ Lang:CustomerService_Reopen %>" OnClick="btnReopen_Click" CausesValidation="false" />
            <ky:KYButton ID="btnEndCase" runat="server" Text="<%$ Lang:COMMON_Markup_CloseCase %>" OnClick="btnEndCase_Click" CausesValidation="false" />
            <ky:KYButton ID="lnkRelateActivity" runat="server" Text="<%$ Lang:SalesBehavior_RelateActivity %>" CausesValidation="false" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
