<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_HtmlEditor" %>
<%@ Register Src="~/Usercontrols/CKEditor.ascx" TagName="CKEditor" TagPrefix="uc1" %>
<uc1:CKEditor ID="CKEditor1" runat="server" />
