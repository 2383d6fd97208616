<%@ Page Language="C#" MasterPageFile="~/CustomerResource/CustomerManage/CustomerHeadOne.Master" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_CustomerLinkMan" %>
<%@ Register Src="~/CustomerResource/Usercontrols/CustomerLinkMan.ascx" TagName="CustomerLinkMan" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc1:CustomerLinkMan ID="CustomerLinkMan1" runat="server" />
</asp:Content>
