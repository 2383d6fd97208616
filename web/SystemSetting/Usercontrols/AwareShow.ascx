<%@ Control Language="C#" AutoEventWireup="true" Inherits="SystemSetting_Usercontrols_AwareShow" %>
<asp:GridView ID="gvAwareShow" runat="server" AutoGenerateColumns="true" OnRowDataBound="gvAwareShow_RowDataBound">
</asp:GridView>
