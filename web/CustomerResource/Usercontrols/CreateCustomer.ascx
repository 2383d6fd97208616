<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_CreateCustomer" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/PageFunctions.js") %>'></script>
<script type="text/javascript">
    // 联系人为本人 (chkSelf) 时：联系人姓名随客户姓名 (txtName)、联系人电话随客户电话 (txtCustPhone) 填入
    function ChangeSelf() { if (chkSelf.checked) txtLinkman.value = txtName.value; }
    function ChangeTel(linkmanPhone) { if (chkSelf.checked) linkmanPhone.value = txtCustPhone.value; }
</script>
<table>
    <tr><td colspan="4"><asp:RadioButtonList ID="rbtLstCustomer" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rbtLstCustomer_SelectedIndexChanged">
        <asp:ListItem Value="1" Selected="True" Text="<%$ Lang:个人客户 %>" />
        <asp:ListItem Value="2" Text="<%$ Lang:企业客户 %>" />
    </asp:RadioButtonList></td></tr>
    <tr id="trPersonal1" runat="server">
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustNo %>" /><asp:TextBox ID="txtPersonalCustID" runat="server" ReadOnly="true" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Salutation %>" /><asp:DropDownList ID="ddlGreeting" runat="server" /></td>
    </tr>
    <tr id="trPersonal2" runat="server">
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ContactName %>" /><asp:TextBox ID="txtName" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Post %>" /><asp:DropDownList ID="ddlWork" runat="server" /></td>
    </tr>
    <tr id="trCommerce" runat="server" visible="false">
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustNo %>" /><asp:TextBox ID="txtCommerceCustID" runat="server" ReadOnly="true" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /><asp:TextBox ID="txtCommerceName" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerLevel %>" /><asp:DropDownList ID="ddlTypeInd" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Contact %>" /><asp:TextBox ID="txtLinkman" runat="server" /><asp:CheckBox ID="chkSelf" Text="<%$ Lang:COMMON_Markup_Self %>" runat="server" Checked="true" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ContactTel %>" /><asp:TextBox ID="txtLinkmanPhone" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_PhoneType %>" /><asp:DropDownList ID="ddlPhoneType" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_AreaCode %>" /><asp:TextBox ID="txtAreaID" runat="server" /><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_TelNo %>" /><asp:TextBox ID="txtCustPhone" runat="server" /></td>
        <td><asp:Label ID="Label11" Text="<%$ Lang:CustomerResource_ExtNo %>" runat="server" /><asp:TextBox ID="txtExtension" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_AddressType %>" /><asp:DropDownList ID="ddlAddressType" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Country %>" /><asp:DropDownList ID="ddlCountry" runat="server" /><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Province %>" /><asp:DropDownList ID="ddlProvince" runat="server" /><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_City %>" /><asp:DropDownList ID="ddlCity" runat="server" />
            <asp:HiddenField ID="hdnCountry" runat="server" /><asp:HiddenField ID="hdnProvince" runat="server" /><asp:HiddenField ID="hdnCity" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_CountryCode %>" /><asp:TextBox ID="txtCountryID" runat="server" /><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ZipCode %>" /><input id="txtPostCode" type="text" runat="server" /></td>
    </tr>
    <tr>
        <td colspan="2"><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /><asp:TextBox ID="txtAddress" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_EMAIL %>" /><asp:TextBox ID="txtMail" runat="server" /><asp:CheckBox ID="chb_SmsService" Text="<%$ Lang:COMMON_Markup_AcceptsSMS %>" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CUS_ORIGIN_CD %>" /><asp:DropDownList ID="ddlSource" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:市场活动 %>" /><asp:DropDownList ID="ddlTGHD" runat="server" /></td>
    </tr>
</table>
<asp:CheckBox ID="chkDetails" Text="<%$ Lang:CreateCustomer_chkDetails %>" runat="server" />
<asp:Button ID="btnSave" Text="<%$ Lang:COMMON_Button_Save %>" runat="server" OnClick="btnSave_Click" />
<asp:Button ID="btnInit" Text="<%$ Lang:COMMON_Markup_Initialize %>" runat="server" OnClick="btnInit_Click" />
