<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_CreateCustomer" %>
<table>
    <tr><td colspan="4"><asp:RadioButtonList ID="rbtLstCustomer" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rbtLstCustomer_SelectedIndexChanged">
        <asp:ListItem Value="1" Selected="True" Text="<%$ Lang:个人客户 %>" />
        <asp:ListItem Value="2" Text="<%$ Lang:企业客户 %>" />
    </asp:RadioButtonList></td></tr>
    <tr id="trPersonal1" runat="server">
        <td><asp:TextBox ID="txtPersonalCustID" runat="server" ReadOnly="true" /></td>
        <td><asp:DropDownList ID="ddlGreeting" runat="server" /></td>
    </tr>
    <tr id="trPersonal2" runat="server">
        <td><asp:TextBox ID="txtName" runat="server" /></td>
        <td><asp:DropDownList ID="ddlWork" runat="server" /></td>
    </tr>
    <tr id="trCommerce" runat="server" visible="false">
        <td><asp:TextBox ID="txtCommerceCustID" runat="server" ReadOnly="true" /></td>
        <td><asp:TextBox ID="txtCommerceName" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:DropDownList ID="ddlTypeInd" runat="server" /></td>
        <td><asp:TextBox ID="txtLinkman" runat="server" /><asp:CheckBox ID="chkSelf" Text="<%$ Lang:COMMON_Markup_Self %>" runat="server" Checked="true" /></td>
        <td><asp:TextBox ID="txtLinkmanPhone" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:DropDownList ID="ddlPhoneType" runat="server" /></td>
        <td><asp:TextBox ID="txtAreaID" runat="server" /><asp:TextBox ID="txtCustPhone" runat="server" /></td>
        <td><asp:Label ID="Label11" Text="<%$ Lang:CustomerResource_ExtNo %>" runat="server" /><asp:TextBox ID="txtExtension" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:DropDownList ID="ddlAddressType" runat="server" /></td>
        <td><asp:DropDownList ID="ddlCountry" runat="server" /><asp:DropDownList ID="ddlProvince" runat="server" /><asp:DropDownList ID="ddlCity" runat="server" />
            <asp:HiddenField ID="hdnCountry" runat="server" /><asp:HiddenField ID="hdnProvince" runat="server" /><asp:HiddenField ID="hdnCity" runat="server" /></td>
        <td><asp:TextBox ID="txtCountryID" runat="server" /><input id="txtPostCode" type="text" runat="server" /></td>
    </tr>
    <tr>
        <td colspan="2"><asp:TextBox ID="txtAddress" runat="server" /></td>
        <td><asp:TextBox ID="txtMail" runat="server" /><asp:CheckBox ID="chb_SmsService" Text="<%$ Lang:COMMON_Markup_AcceptsSMS %>" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:DropDownList ID="ddlSource" runat="server" /></td>
        <td><asp:DropDownList ID="ddlTGHD" runat="server" /></td>
    </tr>
</table>
<asp:CheckBox ID="chkDetails" Text="<%$ Lang:CreateCustomer_chkDetails %>" runat="server" />
<asp:Button ID="btnSave" Text="<%$ Lang:COMMON_Button_Save %>" runat="server" OnClick="btnSave_Click" />
<asp:Button ID="btnInit" Text="<%$ Lang:COMMON_Markup_Initialize %>" runat="server" OnClick="btnInit_Click" />
