<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerCustBusinessInfo" %>
<%@ Register Src="~/CustomerResource/Usercontrols/CustomerComments.ascx" TagName="CustomerComments" TagPrefix="uc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<script type="text/javascript" src='<%= ResolveUrl("~/Javascripts/calendar.js") %>'></script>
<asp:TextBox ID="txtNow" runat="server" Visible="false" />
<asp:Panel ID="pnlCust" runat="server">
    <asp:TextBox ID="txtCustID" runat="server" />
    <asp:TextBox ID="txtName" runat="server" /><asp:Label ID="lbName" runat="server" /><asp:Button ID="btnName" Text="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="btnName_Click" />
    <asp:TextBox ID="txtPhoneAreaId" runat="server" /><asp:TextBox ID="txtPhone" runat="server" /><asp:Button ID="btnPhone" Text="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="btnPhone_Click" />
    <asp:CheckBox ID="cbxSmsService" Text="<%$ Lang:COMMON_Markup_AcceptsSMS %>" runat="server" />
    <asp:TextBox ID="txtEmail" runat="server" /><asp:TextBox ID="txtUrl" runat="server" />
    <asp:DropDownList ID="ddlCountry" runat="server" /><asp:DropDownList ID="ddlProvince" runat="server" /><asp:DropDownList ID="ddlCity" runat="server" />
    <asp:TextBox ID="txtAddArea" runat="server" /><asp:TextBox ID="txtPostId" runat="server" /><asp:TextBox ID="txtAddress" runat="server" /><asp:Button ID="btnAddress" Text="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="btnAddress_Click" />
    <asp:DropDownList ID="ddlSic" runat="server" /><asp:DropDownList ID="ddlcopSize" runat="server" /><asp:DropDownList ID="ddlSicStatus" runat="server" />
    <asp:TextBox ID="txtEmpNm" runat="server" /><asp:TextBox ID="txtCIEDate" runat="server" /><asp:TextBox ID="txtObserve" runat="server" />
    <asp:TextBox ID="txtAmt" runat="server" /><asp:TextBox ID="txtComPower" runat="server" />
    <asp:RadioButton ID="rbHouse1" Text="<%$ Lang:是 %>" runat="server" GroupName="house" Checked="true" /><asp:RadioButton ID="rbHouse2" Text="<%$ Lang:否 %>" runat="server" GroupName="house" /><asp:TextBox ID="txtHouseValue" runat="server" />
    <asp:TextBox ID="txtBank" runat="server" /><asp:TextBox ID="txtAccount" runat="server" /><asp:TextBox ID="txtTax" runat="server" />
    <asp:DropDownList ID="ddlRelLevel" runat="server" /><asp:DropDownList ID="ddlImport" runat="server" /><asp:DropDownList ID="ddlCustValue" runat="server" /><asp:DropDownList ID="ddlLnkTerm" runat="server" /><asp:DropDownList ID="ddlTypeInd" runat="server" />
    <asp:Label ID="lblSource" runat="server" /><asp:Label ID="lblMainArea" runat="server" /><asp:Label ID="lblSubArea" runat="server" /><asp:Label ID="labCustState" runat="server" />
</asp:Panel>
<asp:HiddenField ID="hdnCountry" runat="server" /><asp:HiddenField ID="hdnProvince" runat="server" /><asp:HiddenField ID="hdnCity" runat="server" />
<uc1:CustomerComments ID="CustomerComments1" runat="server" />
<uc1:EditInfo ID="eiCust" runat="server" />
<asp:Button ID="btnSave" Text="<%$ Lang:COMMON_Button_Save %>" runat="server" OnClick="btnSave_Click" />
<asp:Button ID="btnEdit" Text="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="btnEdit_Click" />
<asp:Button ID="btnReturn" Text="<%$ Lang:COMMON_Button_Return %>" runat="server" OnClientClick="window.close();return false;" />
