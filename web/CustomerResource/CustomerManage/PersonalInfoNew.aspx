<%@ Page Language="C#" MasterPageFile="~/CustomerResource/CustomerManage/CustomerHeadOne.Master" AutoEventWireup="true" EnableEventValidation="false" Inherits="CustomerResource_CustomerManage_PersonalInfoNew" %>
<%@ Register Src="~/CustInfoCustPersonalInfo.ascx" TagName="CustPersonalInfo" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc1:CustPersonalInfo ID="CustPersonalInfo1" runat="server" />
</asp:Content>
