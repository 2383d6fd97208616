<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="CustomerResource_EditCustInfo" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/Region.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
    <script type="text/javascript">
        function byId(id) { return document.getElementById(id); }
        function chkPhone() { }
        function CheckPhone(custKey, areaId, telId, btnId) {
            byId('hdnCustNameKey').value = byId('txtCustName').value.toLowerCase().replace(/\s/g, '');
            byId(btnId).click();
            return false;
        }
    </script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server">
            <asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></asp:HyperLink>
        </div>
        <ky:KYlabel ID="lblCustInfo" runat="server" Lankey="KHZL"></ky:KYlabel>
        <table id="tabInfo" runat="server">
            <tr id="trCustType" runat="server"><td><ky:KYlabel ID="lblCustType" runat="server" Lankey="CustomerResource_CustType"></ky:KYlabel></td><td><asp:DropDownList ID="ddlCustType" runat="server"></asp:DropDownList></td></tr>
            <tr id="trCustNo" runat="server"><td><ky:KYlabel ID="lblCustNo" runat="server" Lankey="CustomerResource_CustNo"></ky:KYlabel></td><td><asp:TextBox ID="txtCustNo" runat="server"></asp:TextBox> <input type="hidden" id="hdnCustNameKey" runat="server" /></td></tr>
            <tr id="trCustName" runat="server"><td><ky:KYlabel ID="lblCustName" runat="server" Lankey="CustomerService_CustName"></ky:KYlabel></td><td><asp:TextBox ID="txtCustName" runat="server"></asp:TextBox> <ky:KYRequiredFieldValidator ID="rdfCustName" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td></tr>
            <tr id="trStatus" runat="server"><td><ky:KYlabel ID="lblStatus" runat="server" Lankey="SalesBehavior_Status"></ky:KYlabel></td><td><asp:DropDownList ID="drpStatus" runat="server" Enabled="false"></asp:DropDownList> <asp:CheckBox ID="chbIsHidden" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" /> <asp:HiddenField ID="hidIsClosed" runat="server" /></td></tr>
            <tr id="trEscOwner" runat="server"><td><ky:KYlabel ID="lblEscOwner" runat="server" Lankey="负责人"></ky:KYlabel></td><td><asp:TextBox ID="txtEscOwner" runat="server"></asp:TextBox> <asp:Button ID="btnEscOwner" runat="server" Text="..." /></td></tr>
            <tr id="trCountry" runat="server"><td><ky:KYlabel ID="lblCountry" runat="server" Lankey="SalesBehavior_lblAddr"></ky:KYlabel></td><td><asp:DropDownList ID="ddlCountry" runat="server"></asp:DropDownList> <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Province %>" /> <asp:DropDownList ID="ddlProvince" runat="server"></asp:DropDownList> <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_City %>" /> <asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList> <input type="hidden" id="hdnCountry" runat="server" /> <input type="hidden" id="hdnProvince" runat="server" /> <input type="hidden" id="hdnCity" runat="server" /></td></tr>
            <tr id="trCountryCode" runat="server"><td><ky:KYlabel ID="lblCountryNo" runat="server" Lankey="SystemSetting_CountryCode"></ky:KYlabel></td><td><asp:TextBox ID="txtCountryNo" runat="server"></asp:TextBox> <input type="hidden" id="hdnCountryCode" runat="server" /></td></tr>
            <tr id="trTel" runat="server"><td><ky:KYlabel ID="lblContactTel" runat="server" Lankey="电话"></ky:KYlabel></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_AreaCode %>" /> <asp:TextBox ID="txtAreaCode" runat="server"></asp:TextBox> <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Number %>" /> <asp:TextBox ID="txtTel" runat="server"></asp:TextBox> <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ExtNo %>" /> <asp:TextBox ID="txtCustExtNo" runat="server"></asp:TextBox> <ky:KYRegularExpressionValidator ID="revAreaCode1" runat="server" ControlToValidate="txtAreaCode" ValidationExpression="\d*" ErrorMessage="*" EnableClientScript="false"></ky:KYRegularExpressionValidator> <ky:KYRequiredFieldValidator ID="rdfTel" runat="server" ControlToValidate="txtTel" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td></tr>
            <tr><td></td><td><asp:Button ID="btnTel" runat="server" Text="..." /></td></tr>
            <tr id="trZip" runat="server"><td><ky:KYlabel ID="lblZipCode" runat="server" Lankey="SystemSetting_ZipCode"></ky:KYlabel></td><td><asp:TextBox ID="txtZipCode" runat="server"></asp:TextBox> <input type="hidden" id="hdnZipCode" runat="server" /></td></tr>
            <tr id="trAddr" runat="server"><td><ky:KYlabel ID="lblAddress" runat="server" Lankey="COMMON_Markup_FullAddress"></ky:KYlabel></td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
            <tr><td></td><td><asp:Button ID="btnAddress" runat="server" Text="..." /></td></tr>
            <tr id="trEmail" runat="server"><td><ky:KYlabel ID="lblEmail" runat="server" Text="Email"></ky:KYlabel></td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox> <ky:KYRegularExpressionValidator ID="revEmail1" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="*" EnableClientScript="false"></ky:KYRegularExpressionValidator></td></tr>
            <tr><td></td><td><asp:Button ID="btnMoreEmail" runat="server" Text="..." /> <asp:CheckBox ID="chkAcceptEmail" runat="server" Text="<%$ Lang:COMMON_LABEL_AcceptEmail %>" /></td></tr>
            <tr id="trCustLevel" runat="server"><td><ky:KYlabel ID="lblCustLevel" runat="server" Lankey="COMMON_Markup_CustomerLevel"></ky:KYlabel></td><td><asp:DropDownList ID="ddlCustLevel" runat="server"></asp:DropDownList></td></tr>
            <tr id="trCycDays" runat="server"><td><ky:KYlabel ID="lblLinkCycle" runat="server" Lankey="COMMON_Markup_FollowUpCycle"></ky:KYlabel></td><td><asp:TextBox ID="txtCycDays" runat="server"></asp:TextBox> <ky:KYlabel ID="lblDays" runat="server" Lankey="天"></ky:KYlabel> <ky:KYCompareValidator ID="cvCycDays" runat="server" ControlToValidate="txtCycDays" Operator="DataTypeCheck" Type="Integer" ErrorMessage="*" EnableClientScript="false"></ky:KYCompareValidator></td></tr>
            <tr><td><ky:KYlabel ID="lblFirstSince" runat="server" Lankey="COMMON_Markup_FirstTransaction"></ky:KYlabel></td><td><asp:TextBox ID="txtFirstSince" runat="server"></asp:TextBox></td></tr>
            <tr id="trSince" runat="server"><td><ky:KYlabel ID="lblLstSince" runat="server" Lankey="COMMON_Markup_LatestTransaction"></ky:KYlabel></td><td><asp:TextBox ID="txtLstSince" runat="server"></asp:TextBox></td></tr>
            <tr id="trFax" runat="server"><td><ky:KYlabel ID="lblFax" runat="server" Lankey="传真"></ky:KYlabel></td><td><asp:TextBox ID="txtFax" runat="server"></asp:TextBox></td></tr>
            <tr id="trSex" runat="server"><td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="SETWINDOW_SW_NAME_10020_14"></ky:KYlabel></td><td><asp:DropDownList ID="ddlSex" runat="server"></asp:DropDownList></td></tr>
            <tr id="trBirthDay" runat="server"><td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="COMMON_LABEL_Birthday"></ky:KYlabel></td><td><ky:DatePicker ID="txtBirthday" runat="server" /></td></tr>
            <tr id="trNation" runat="server"><td><ky:KYlabel ID="KYlabel4" runat="server" Lankey="COMMON_Markup_Ethnicity"></ky:KYlabel></td><td><asp:DropDownList ID="ddlNation" runat="server"></asp:DropDownList></td></tr>
            <tr id="trEducation" runat="server"><td><ky:KYlabel ID="lblEducation" runat="server" Lankey="COMMON_Markup_Education"></ky:KYlabel></td><td><asp:DropDownList ID="ddlEducation" runat="server"></asp:DropDownList></td></tr>
            <tr id="trLan" runat="server"><td><ky:KYlabel ID="KYlabel5" runat="server" Lankey="SystemSetting_Language"></ky:KYlabel></td><td><asp:DropDownList ID="ddlLan" runat="server"></asp:DropDownList></td></tr>
            <tr id="trDept" runat="server"><td><ky:KYlabel ID="KYlabel6" runat="server" Lankey="部门"></ky:KYlabel></td><td><asp:TextBox ID="txtDept" runat="server"></asp:TextBox></td></tr>
            <tr id="trPost" runat="server"><td><ky:KYlabel ID="KYlabel7" runat="server" Lankey="CustomerResource_Post"></ky:KYlabel></td><td><asp:TextBox ID="txtPost" runat="server"></asp:TextBox></td></tr>
            <tr id="trMarital" runat="server"><td><ky:KYlabel ID="KYlabel8" runat="server" Lankey="COMMON_LABEL_MaritalStatus"></ky:KYlabel></td><td><asp:DropDownList ID="ddlMarital" runat="server"></asp:DropDownList></td></tr>
            <tr id="trChildrenQty" runat="server"><td><ky:KYlabel ID="KYlabel9" runat="server" Lankey="COMMON_Markup_NumberOfChildren"></ky:KYlabel></td><td><asp:TextBox ID="txtChildrenQty" runat="server"></asp:TextBox> <ky:KYRegularExpressionValidator ID="revChildrenQty" runat="server" ControlToValidate="txtChildrenQty" ValidationExpression="\d*" ErrorMessage="*" EnableClientScript="false"></ky:KYRegularExpressionValidator></td></tr>
            <tr id="trRevenue" runat="server"><td><ky:KYlabel ID="KYlabel10" runat="server" Lankey="COMMON_Markup_Income"></ky:KYlabel></td><td><st:NumberBox ID="txtRevenue" runat="server"></st:NumberBox></td></tr>
            <tr id="trHouse" runat="server"><td><ky:KYlabel ID="KYlabel11" runat="server" Lankey="COMMON_Markup_Housing"></ky:KYlabel></td><td><asp:DropDownList ID="ddlHouse" runat="server"></asp:DropDownList></td></tr>
            <tr id="trHobby" runat="server"><td><ky:KYlabel ID="KYlabel12" runat="server" Lankey="COMMON_Markup_Hobbies"></ky:KYlabel></td><td><ky:KYlabel ID="lblLimitLenth" runat="server" Text=""></ky:KYlabel> <asp:TextBox ID="txtHobby" runat="server"></asp:TextBox></td></tr>
            <tr id="trIndustry" runat="server"><td><ky:KYlabel ID="KYlabel13" runat="server" Lankey="COMMON_Markup_Industry"></ky:KYlabel></td><td><asp:DropDownList ID="ddlIndustry" runat="server"></asp:DropDownList></td></tr>
            <tr id="trIndustryStatus" runat="server"><td><ky:KYlabel ID="KYlabel14" runat="server" Lankey="COMMON_Markup_MarketPosition"></ky:KYlabel></td><td><asp:DropDownList ID="ddlIndustryStatus" runat="server"></asp:DropDownList></td></tr>
            <tr id="trFirmScale" runat="server"><td><ky:KYlabel ID="KYlabel15" runat="server" Lankey="COMMON_Markup_CompanySize"></ky:KYlabel></td><td><asp:DropDownList ID="ddlFirmScale" runat="server"></asp:DropDownList></td></tr>
            <tr id="trEmpQty" runat="server"><td><ky:KYlabel ID="KYlabel16" runat="server" Lankey="COMMON_Markup_Employees"></ky:KYlabel></td><td><asp:TextBox ID="txtEmpQty" runat="server"></asp:TextBox> <ky:KYRegularExpressionValidator ID="revEmpQty" runat="server" ControlToValidate="txtEmpQty" ValidationExpression="\d*" ErrorMessage="*" EnableClientScript="false"></ky:KYRegularExpressionValidator></td></tr>
            <tr id="trNetIncome" runat="server"><td><ky:KYlabel ID="KYlabel17" runat="server" Lankey="COMMON_Markup_NetProfit"></ky:KYlabel></td><td><st:NumberBox ID="txtNetIncome" runat="server"></st:NumberBox></td></tr>
            <tr id="trTotalOutput" runat="server"><td><ky:KYlabel ID="KYlabel18" runat="server" Lankey="COMMON_Markup_TotalOutput"></ky:KYlabel></td><td><st:NumberBox ID="txtTotalOutput" runat="server"></st:NumberBox></td></tr>
            <tr id="trProperty" runat="server"><td><ky:KYlabel ID="KYlabel19" runat="server" Lankey="COMMON_Markup_Assets"></ky:KYlabel></td><td><st:NumberBox ID="txtProperty" runat="server"></st:NumberBox></td></tr>
            <tr id="trOpenBank" runat="server"><td><ky:KYlabel ID="KYlabel20" runat="server" Lankey="COMMON_Markup_Bank"></ky:KYlabel></td><td><asp:TextBox ID="txtOpenBank" runat="server"></asp:TextBox></td></tr>
            <tr id="trBankCount" runat="server"><td><ky:KYlabel ID="KYlabel21" runat="server" Lankey="COMMON_Markup_BankAccount"></ky:KYlabel></td><td><asp:TextBox ID="txtBankCount" runat="server"></asp:TextBox></td></tr>
            <tr id="trAnniversary" runat="server"><td><ky:KYlabel ID="KYlabel22" runat="server" Lankey="COMMON_Markup_Anniversary"></ky:KYlabel></td><td><ky:DatePicker ID="txtAnniversary" runat="server" /></td></tr>
            <tr id="trHomeUrl" runat="server"><td><ky:KYlabel ID="KYlabel24" runat="server" Lankey="网址"></ky:KYlabel></td><td><asp:TextBox ID="txtHomeUrl" runat="server"></asp:TextBox></td></tr>
            <tr id="trCustSource" runat="server"><td><ky:KYlabel ID="KYlabel26" runat="server" Lankey="Cust_Import_Col_CUS_ORIGIN_CD"></ky:KYlabel></td><td><asp:DropDownList ID="ddlOrigin" runat="server"></asp:DropDownList> <asp:Literal runat="server" Text="<%$ Lang:Studio_Source %>" /> <asp:TextBox ID="txtOriginInfo" runat="server"></asp:TextBox> <asp:Button ID="btnSearchMarket" runat="server" Text="..." /> <asp:Button ID="btnSearchCust" runat="server" Text="..." /> <ky:KYCustomValidator ID="CValid1" runat="server"  ErrorMessage="*" EnableClientScript="false"></ky:KYCustomValidator> <input type="hidden" id="hfOrigin" runat="server" /></td></tr>
            <tr id="trResField1" runat="server"><td><ky:KYlabel ID="KYlabel27" runat="server" Lankey="CustomerResource_ResField1"></ky:KYlabel></td><td><asp:TextBox ID="txtResField1" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField2" runat="server"><td><ky:KYlabel ID="KYlabel28" runat="server" Lankey="CustomerResource_ResField2"></ky:KYlabel></td><td><asp:TextBox ID="txtResField2" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField3" runat="server"><td><ky:KYlabel ID="KYlabel29" runat="server" Lankey="CustomerResource_ResField3"></ky:KYlabel></td><td><asp:TextBox ID="txtResField3" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField4" runat="server"><td><ky:KYlabel ID="KYlabel30" runat="server" Lankey="CustomerResource_ResField4"></ky:KYlabel></td><td><asp:TextBox ID="txtResField4" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField5" runat="server"><td><ky:KYlabel ID="KYlabel31" runat="server" Lankey="CustomerResource_ResField5"></ky:KYlabel></td><td><asp:TextBox ID="txtResField5" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField6" runat="server"><td><ky:KYlabel ID="KYlabel32" runat="server" Lankey="CustomerResource_ResField6"></ky:KYlabel></td><td><asp:TextBox ID="txtResField6" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField7" runat="server"><td><ky:KYlabel ID="KYlabel33" runat="server" Lankey="CustomerResource_ResField7"></ky:KYlabel></td><td><asp:TextBox ID="txtResField7" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField8" runat="server"><td><ky:KYlabel ID="KYlabel34" runat="server" Lankey="CustomerResource_ResField8"></ky:KYlabel></td><td><asp:TextBox ID="txtResField8" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField9" runat="server"><td><ky:KYlabel ID="KYlabel35" runat="server" Lankey="CustomerResource_ResField9"></ky:KYlabel></td><td><asp:TextBox ID="txtResField9" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField10" runat="server"><td><ky:KYlabel ID="KYlabel36" runat="server" Lankey="CustomerResource_ResField10"></ky:KYlabel></td><td><asp:TextBox ID="txtResField10" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField11" runat="server"><td><ky:KYlabel ID="KYResFieldLbl_11" runat="server" Lankey="CustomerResource_ResField11"></ky:KYlabel></td><td><asp:TextBox ID="txtResField11" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField12" runat="server"><td><ky:KYlabel ID="KYResFieldLbl_12" runat="server" Lankey="CustomerResource_ResField12"></ky:KYlabel></td><td><asp:TextBox ID="txtResField12" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField13" runat="server"><td><ky:KYlabel ID="KYResFieldLbl_13" runat="server" Lankey="CustomerResource_ResField13"></ky:KYlabel></td><td><asp:TextBox ID="txtResField13" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField14" runat="server"><td><ky:KYlabel ID="KYResFieldLbl_14" runat="server" Lankey="CustomerResource_ResField14"></ky:KYlabel></td><td><asp:TextBox ID="txtResField14" runat="server"></asp:TextBox></td></tr>
            <tr id="trResField15" runat="server"><td><ky:KYlabel ID="KYResFieldLbl_15" runat="server" Lankey="CustomerResource_ResField15"></ky:KYlabel></td><td><asp:TextBox ID="txtResField15" runat="server"></asp:TextBox></td></tr>
            <tr id="trResDrpField1" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_1" runat="server" Lankey="CustomerResource_ResDrpField1"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField1" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDrpField2" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_2" runat="server" Lankey="CustomerResource_ResDrpField2"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField2" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDrpField3" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_3" runat="server" Lankey="CustomerResource_ResDrpField3"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField3" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDrpField4" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_4" runat="server" Lankey="CustomerResource_ResDrpField4"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField4" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDrpField5" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_5" runat="server" Lankey="CustomerResource_ResDrpField5"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField5" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDrpField6" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_6" runat="server" Lankey="CustomerResource_ResDrpField6"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField6" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDrpField7" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_7" runat="server" Lankey="CustomerResource_ResDrpField7"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField7" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDrpField8" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_8" runat="server" Lankey="CustomerResource_ResDrpField8"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField8" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDrpField9" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_9" runat="server" Lankey="CustomerResource_ResDrpField9"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField9" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDrpField10" runat="server"><td><ky:KYlabel ID="KYResDrpFieldLbl_10" runat="server" Lankey="CustomerResource_ResDrpField10"></ky:KYlabel></td><td><asp:DropDownList ID="DrpResField10" runat="server"></asp:DropDownList></td></tr>
            <tr id="trResDateField1" runat="server"><td><ky:KYlabel ID="KYResDateFieldLbl_1" runat="server" Lankey="CustomerResource_ResDateField1"></ky:KYlabel></td><td><ky:DatePicker ID="txtResDateField1" runat="server" /></td></tr>
            <tr id="trResDateField2" runat="server"><td><ky:KYlabel ID="KYResDateFieldLbl_2" runat="server" Lankey="CustomerResource_ResDateField2"></ky:KYlabel></td><td><ky:DatePicker ID="txtResDateField2" runat="server" /></td></tr>
            <tr id="trResDateField3" runat="server"><td><ky:KYlabel ID="KYResDateFieldLbl_3" runat="server" Lankey="CustomerResource_ResDateField3"></ky:KYlabel></td><td><ky:DatePicker ID="txtResDateField3" runat="server" /></td></tr>
            <tr id="trResDateField4" runat="server"><td><ky:KYlabel ID="KYResDateFieldLbl_4" runat="server" Lankey="CustomerResource_ResDateField4"></ky:KYlabel></td><td><ky:DatePicker ID="txtResDateField4" runat="server" /></td></tr>
            <tr id="trResDateField5" runat="server"><td><ky:KYlabel ID="KYResDateFieldLbl_5" runat="server" Lankey="CustomerResource_ResDateField5"></ky:KYlabel></td><td><ky:DatePicker ID="txtResDateField5" runat="server" /></td></tr>
            <tr id="trRemark" runat="server"><td><ky:KYlabel ID="KYlabel41" runat="server" Lankey="FlowAudit_FlowRemark"></ky:KYlabel></td><td><ky:KYlabel ID="KYlabel42" runat="server" Text=""></ky:KYlabel> <asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        <ky:KYButton ID="btnAdd" runat="server" OnClick="btnAdd_Click" style="display:none" />
        
        <asp:Button ID="btnAppointment" runat="server" Text="<%$ Lang:HandingEvent_Appointment %>" />
        <asp:Button ID="btnVisit" runat="server" Text="<%$ Lang:拜访 %>" />
        <asp:Button ID="btnRequirement" runat="server" Text="<%$ Lang:COMMON_Markup_Requirements %>" />
        <asp:Button ID="btnQuotation" runat="server" Text="<%$ Lang:报价 %>" />
        <asp:Button ID="btnContract" runat="server" Text="<%$ Lang:合同 %>" />
        <asp:Button ID="btnSetPublic" runat="server" Text="<%$ Lang:COMMON_Markup_MakePublicCustomer %>" />
        <uc1:EditInfo ID="custEdit" runat="server" />
        <iframe id="ifrContactAvatar" runat="server" frameborder="0" width="100%" height="200"></iframe>
        <iframe id="ifrContact" runat="server" frameborder="0" width="100%" height="200"></iframe>
        <iframe id="ifrService" runat="server" frameborder="0" width="100%" height="200"></iframe>
        <iframe id="ifrCustRecord" runat="server" frameborder="0" width="100%" height="200"></iframe>
        <iframe id="ifrCustEmail" runat="server" frameborder="0" width="100%" height="200"></iframe>
        <iframe id="ifrCustActivity" runat="server" frameborder="0" width="100%" height="200"></iframe>
        <iframe id="ifrCommunicate" runat="server" frameborder="0" width="100%" height="200"></iframe>
        <iframe id="ifrBusiness" runat="server" frameborder="0" width="100%" height="200"></iframe>
        <iframe id="ifrRelatonCust" runat="server" frameborder="0" width="100%" height="200"></iframe>
        <iframe id="ifrCustSMS" runat="server" frameborder="0" width="100%" height="200"></iframe>
    </form>
</body>
</html>
