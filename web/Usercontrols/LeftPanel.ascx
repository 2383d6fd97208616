<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_LeftPanel" %>
<%@ Register Src="~/Usercontrols/ShrinkPanel.ascx" TagName="ShrinkPanel" TagPrefix="uc1" %>
<uc1:ShrinkPanel ID="spnlCommonUse" runat="server" />
