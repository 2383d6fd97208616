<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_CKEditor" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<FCKeditorV2:FCKeditor ID="txtContent" runat="server" />
