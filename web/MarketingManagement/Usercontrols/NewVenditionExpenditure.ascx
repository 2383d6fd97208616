<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_NewVenditionExpenditure" %>
<asp:Button ID="btn_CustSearche" runat="server" Text="客户查询" OnClick="btn_CustSearche_Click" />
<asp:Button ID="btn_Save" runat="server" Text="保存" OnClick="btn_Save_Click" />
<asp:Button ID="btn_Cancel" runat="server" Text="取消" OnClick="btn_Cancel_Click" />
