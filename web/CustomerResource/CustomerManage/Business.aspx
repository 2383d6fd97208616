<%@ Page Language="C#" MasterPageFile="~/CustomerResource/CustomerManage/CustomerHeadOne.Master" AutoEventWireup="true" EnableEventValidation="false" Inherits="CustomerResource_CustomerManage_Business" %>
<%@ Register Src="~/CustomerCustBusinessInfo.ascx" TagName="CustBusinessInfo" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc1:CustBusinessInfo ID="CustBusinessInfo1" runat="server" />
</asp:Content>
