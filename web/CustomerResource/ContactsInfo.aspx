<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ContactsInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
    <script type="text/javascript">
        // 健康状况选“其他” (4) 时残疾描述方可填写，其他选项时只读 (同服务器按所选项的设定)
        function CheckIsHealth(ddl, descId) { document.getElementById(descId).readOnly = ddl.value != '4'; }
    </script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <div id="topEditDiv" runat="server"><ky:KYHyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></ky:KYHyperLink></div>
        <input id="hdnCcmKey" runat="server" type="hidden" />
        <input id="hdnIsMaster" runat="server" type="hidden" />
        <asp:HiddenField ID="hfd_sms_accept" runat="server" />
        <asp:HiddenField ID="hfd_email_accept" runat="server" />
        <asp:HiddenField ID="hfd_sms_type" runat="server" />
        <asp:HiddenField ID="hfd_email_type" runat="server" />
        <asp:HiddenField ID="hfd_tips" runat="server" />
        <asp:HiddenField ID="hfd_custkey" runat="server" />
        <asp:HiddenField ID="hfCCMKey" runat="server" />
        <asp:HiddenField ID="hfCCMAvatar" runat="server" />
        <ky:KYlabel ID="lblBasicInfo" runat="server" Lankey="COMMON_Markup_BasicInformation"></ky:KYlabel>
        <table>
            <tr><td><ky:KYlabel ID="lblName" runat="server" Lankey="SystemSetting_EmpName"></ky:KYlabel></td>
                <td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
                    <ky:KYRequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td>
                <td><ky:KYlabel ID="lblNickName" runat="server" Lankey="COMMON_Markup_Nickname"></ky:KYlabel></td><td><asp:TextBox ID="txtNickName" runat="server"></asp:TextBox></td>
                <td rowspan="3"><img id="imgAvatar" runat="server" src="" alt="" /></td></tr>
            <tr><td><ky:KYlabel ID="lblSex" runat="server" Lankey="SETWINDOW_SW_NAME_10020_14"></ky:KYlabel></td><td><asp:DropDownList ID="ddlSex" runat="server"></asp:DropDownList></td>
                <td><ky:KYlabel ID="lblPost" runat="server" Lankey="CustomerResource_Post"></ky:KYlabel></td><td><asp:TextBox ID="txtJobName" runat="server"></asp:TextBox></td></tr>
            <tr><td><ky:KYlabel ID="lblAuthLevel" runat="server" Lankey="SETWINDOW_SW_NAME_10020_2"></ky:KYlabel></td><td><asp:DropDownList ID="ddlAuthLevel" runat="server"></asp:DropDownList></td>
                <td><ky:KYlabel ID="lblNative" runat="server" Lankey="COMMON_Markup_NativePlace"></ky:KYlabel></td><td><asp:TextBox ID="txtNative" runat="server"></asp:TextBox></td></tr>
            <tr><td><ky:KYlabel ID="lblEducation" runat="server" Lankey="COMMON_Markup_EducationLevel"></ky:KYlabel></td><td><asp:DropDownList ID="ddlEducate" runat="server"></asp:DropDownList></td>
                <td><ky:KYlabel ID="lblBirthday" runat="server" Lankey="COMMON_LABEL_Birthday"></ky:KYlabel></td><td><ky:DatePicker ID="txtBirthday" runat="server" /></td></tr>
            <tr><td><ky:KYlabel ID="lblMaritalStatus" runat="server" Lankey="COMMON_LABEL_MaritalStatus"></ky:KYlabel></td><td><asp:DropDownList ID="ddlMarital" runat="server"></asp:DropDownList></td>
                <td><ky:KYlabel ID="lblHealth" runat="server" Lankey="COMMON_Markup_Health"></ky:KYlabel></td><td><asp:DropDownList ID="ddlHealth" runat="server"></asp:DropDownList></td></tr>
            <tr><td><ky:KYlabel ID="lblDisability" runat="server" Lankey="COMMON_Markup_DisabilityDescription"></ky:KYlabel></td><td><asp:TextBox ID="txtDisabilityDesc" runat="server"></asp:TextBox></td>
                <td><ky:KYlabel ID="lblWebSite" runat="server" Lankey="COMMON_Markup_PersonalHomepage"></ky:KYlabel></td><td><asp:TextBox ID="txtWebSite" runat="server"></asp:TextBox></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel6" runat="server" Lankey="COMMON_Markup_Department"></ky:KYlabel></td><td><asp:DropDownList ID="drpDept" runat="server"></asp:DropDownList></td>
                <td><ky:KYlabel ID="KYlabel7" runat="server" Lankey="COMMON_Markup_IDCardNo"></ky:KYlabel></td><td><asp:TextBox ID="txtCCMIdentityNo" runat="server"></asp:TextBox></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel5" runat="server" Lankey="SalesBehavior_Status"></ky:KYlabel></td><td><asp:DropDownList ID="drpStatus" runat="server"></asp:DropDownList></td>
                <td><ky:KYlabel ID="lblSuspendCheck" runat="server" Lankey="暂停"></ky:KYlabel></td><td><asp:CheckBox ID="chkSuspend" runat="server" /></td></tr>
            <tr><td><ky:KYlabel ID="lblRemarks" runat="server" Lankey="FlowAudit_FlowRemark"></ky:KYlabel><ky:KYlabel ID="lblLimitLenth" runat="server"></ky:KYlabel></td>
                <td colspan="3"><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ContactAvatar %>" /></td><td colspan="3"><asp:FileUpload ID="RelatedFile" runat="server" /></td></tr>
        </table>
        <ky:KYlabel ID="lblContactInfo" runat="server" Lankey="MarketAnalysis_Contact"></ky:KYlabel>
        <table>
            <tr><td><ky:KYlabel ID="lblAreaCode" runat="server" Lankey="SystemSetting_AreaCode"></ky:KYlabel></td>
                <td><asp:TextBox ID="txtAreaCode" runat="server"></asp:TextBox>
                    <ky:KYRegularExpressionValidator ID="revAreaCode1" runat="server" ControlToValidate="txtAreaCode" ValidationExpression="\d*" ErrorMessage="*" EnableClientScript="false"></ky:KYRegularExpressionValidator></td>
                <td><ky:KYlabel ID="lblContactTel" runat="server" Lankey="SETWINDOW_SW_NAME_10020_4"></ky:KYlabel></td>
                <td><asp:TextBox ID="txtContactTel" runat="server"></asp:TextBox>
                    <ky:KYRequiredFieldValidator ID="rfvTel" runat="server" ControlToValidate="txtContactTel" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator>
                    <asp:Button ID="btnTel" runat="server" Text="..." /></td>
                <td><ky:KYlabel ID="lblExtNo" runat="server" Lankey="SystemSetting_Ext"></ky:KYlabel></td><td><asp:TextBox ID="txtExtNo" runat="server"></asp:TextBox></td></tr>
            <tr><td><ky:KYlabel ID="lblQQ" runat="server" Text="QQ"></ky:KYlabel></td><td><asp:TextBox ID="txtQQ" runat="server"></asp:TextBox></td>
                <td><ky:KYlabel ID="lblMSN" runat="server" Text="MSN"></ky:KYlabel></td><td><asp:TextBox ID="txtMSN" runat="server"></asp:TextBox></td>
                <td><ky:KYlabel ID="KYlabel1" runat="server" Text="Skype"></ky:KYlabel></td><td><asp:TextBox ID="txtSkype" runat="server"></asp:TextBox></td></tr>
            <tr><td><ky:KYlabel ID="lblEmail" runat="server" Text="Email"></ky:KYlabel></td>
                <td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox><asp:Button ID="btnMoreEmail" runat="server" Text="..." />
                    <ky:KYRegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="*" EnableClientScript="false"></ky:KYRegularExpressionValidator></td>
                <td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="COMMON_LABEL_AcceptEmail"></ky:KYlabel></td><td><asp:CheckBoxList ID="cbl_email" runat="server" RepeatDirection="Horizontal"></asp:CheckBoxList></td>
                <td colspan="2"><ky:KYButton ID="btnEmail" runat="server" Text="<%$ Lang:COMMON_Markup_SendEMail %>" /></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel25" runat="server" Lankey="手机"></ky:KYlabel></td><td><asp:TextBox ID="txtMobile" runat="server"></asp:TextBox></td>
                <td><ky:KYlabel ID="KYlabel4" runat="server" Lankey="COMMON_Markup_AcceptsSMS"></ky:KYlabel></td><td><asp:CheckBoxList ID="cbl_sms" runat="server" RepeatDirection="Horizontal"></asp:CheckBoxList></td>
                <td colspan="2"><ky:KYButton ID="btnSMS" runat="server" Text="<%$ Lang:COMMON_Markup_SendSMS %>" /></td></tr>
        </table>
        <ky:KYlabel ID="KYlabel2" runat="server" Lankey="COMMON_Markup_OtherContactMethods"></ky:KYlabel>
        <ky:KYGridView ID="gvOtherContact" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvOtherContact_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("COC_ID") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="COC_TYPE_NAME" />
                <asp:BoundField DataField="COC_VALUE" />
            </Columns>
        </ky:KYGridView>
        <table><tr><td id="tdBtnLink" runat="server">
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </td></tr></table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" />
        <ky:KYButton ID="btnSMSone" runat="server" Text="<%$ Lang:COMMON_Markup_SendSMS %>" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        <ky:KYButton ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnAdd_Click" style="display:none" />
    </form>
</body>
</html>
