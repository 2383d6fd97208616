<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustInfoCustPersonalInfo" %>
<%@ Register Src="~/CustomerResource/Usercontrols/CustomerComments.ascx" TagName="CustomerComments" TagPrefix="uc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<script type="text/javascript" src='<%= ResolveUrl("~/Javascripts/calendar.js") %>'></script>
<asp:TextBox ID="txtNow" runat="server" Visible="false" />
<asp:Panel ID="pnlPersonal" runat="server">
    <asp:TextBox ID="txtCustID" runat="server" />
    <asp:TextBox ID="txtName" runat="server" /><asp:Label ID="lbName" runat="server" /><asp:Button ID="btnName" Text="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="btnName_Click" />
    <asp:RadioButton ID="rdbMan" Text="<%$ Lang:男 %>" runat="server" GroupName="sex" Checked="true" /><asp:RadioButton ID="rbdWoman" Text="<%$ Lang:女 %>" runat="server" GroupName="sex" />
    <asp:TextBox ID="txtBirthDay" runat="server" />
    <asp:TextBox ID="txtPhoneAreaId" runat="server" /><asp:TextBox ID="txtPhone" runat="server" /><asp:TextBox ID="txt_ext" runat="server" /><asp:Button ID="btnPhone" Text="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="btnPhone_Click" />
    <asp:CheckBox ID="cbxSmsService" Text="<%$ Lang:COMMON_Markup_AcceptsSMS %>" runat="server" />
    <asp:TextBox ID="txtEmail" runat="server" />
    <asp:DropDownList ID="ddlCountry" runat="server" /><asp:DropDownList ID="ddlProvince" runat="server" /><asp:DropDownList ID="ddlCity" runat="server" />
    <asp:TextBox ID="txtPostId" runat="server" /><asp:TextBox ID="txtAddress" runat="server" /><asp:Button ID="btnAddress" Text="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="btnAddress_Click" />
    <asp:DropDownList ID="ddlLanguage" runat="server" /><asp:DropDownList ID="ddlNation" runat="server" /><asp:DropDownList ID="ddlEduLevel" runat="server" /><asp:DropDownList ID="ddlMark" runat="server" />
    <asp:TextBox ID="txtCompany" runat="server" /><asp:TextBox ID="txtDepartment" runat="server" /><asp:TextBox ID="txtOccup" runat="server" /><asp:TextBox ID="txtChildren" runat="server" />
    <asp:DropDownList ID="ddlNo" runat="server" /><asp:TextBox ID="txtOther" runat="server" />
    <asp:TextBox ID="txtEarn" runat="server" /><asp:Button ID="btnEarn" Text="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="btnEarn_Click" />
    <asp:RadioButtonList ID="rlstHouse" runat="server"><asp:ListItem Value="0" Text="<%$ Lang:否 %>" /><asp:ListItem Value="1" Text="<%$ Lang:是 %>" /></asp:RadioButtonList>
    <asp:DropDownList ID="ddlRelLevel" runat="server" /><asp:DropDownList ID="ddlImport" runat="server" /><asp:DropDownList ID="ddlCustValue" runat="server" /><asp:DropDownList ID="ddlLnkTerm" runat="server" /><asp:DropDownList ID="ddlTypeInd" runat="server" />
    <asp:Label ID="lblSource" runat="server" /><asp:Label ID="lblMainArea" runat="server" /><asp:Label ID="lblSubArea" runat="server" /><asp:Label ID="labCustState" runat="server" />
    <asp:CheckBoxList ID="clstLife" runat="server" RepeatDirection="Horizontal" /><asp:CheckBoxList ID="clstCulture" runat="server" RepeatDirection="Horizontal" /><asp:CheckBoxList ID="clstRelax" runat="server" RepeatDirection="Horizontal" /><asp:CheckBoxList ID="clstSport" runat="server" RepeatDirection="Horizontal" /><asp:CheckBoxList ID="clstLoveOther" runat="server" RepeatDirection="Horizontal" />
</asp:Panel>
<table><tr id="trAddressBrowse" runat="server"><td><asp:Label ID="lblPoseCode" runat="server" /></td><td><asp:Label ID="lblAddress" runat="server" /></td></tr></table>
<asp:HiddenField ID="hdnCountry" runat="server" /><asp:HiddenField ID="hdnProvince" runat="server" /><asp:HiddenField ID="hdnCity" runat="server" />
<uc1:CustomerComments ID="CustomerComments1" runat="server" />
<uc1:EditInfo ID="eiCust" runat="server" />
<asp:Button ID="btnSave" Text="<%$ Lang:COMMON_Button_Save %>" runat="server" OnClick="btnSave_Click" />
<asp:Button ID="btnEdit" Text="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="btnEdit_Click" />
<asp:Button ID="btnReturn" Text="<%$ Lang:COMMON_Button_Return %>" runat="server" OnClientClick="window.close();return false;" />
