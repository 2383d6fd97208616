<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesChance_ViewSales" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:XSJH %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunityNo %>" /></td><td><asp:Label ID="lblChanceNum" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunitySubject %>" /></td><td><asp:Label ID="lblTheme" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:Label ID="lblCustomer" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:Label ID="lblLinkMan" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:Label ID="lblTel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblAddr %>" /></td><td><asp:Label ID="lblAddress" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblType" runat="server" /></td><td><asp:Label ID="lblForm" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Owner %>" /></td><td><asp:Label ID="lblEmployee" runat="server" /> <asp:Button ID="btnAssign" runat="server" Text="<%$ Lang:ZP %>" OnClick="btnAssign_Click" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Intention %>" /></td><td><asp:Label ID="lblWill" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunityDescription %>" /></td><td><asp:Label ID="lblDescription" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Importance %>" /></td><td><asp:Label ID="lblImportent" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_EstdAmount %>" /></td><td><asp:Label ID="lblValue" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Probability %>" /></td><td><asp:Label ID="lblPersent" runat="server" /> %</td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_SalesStage %>" /></td><td><asp:Label ID="lblPhase" runat="server" /></td></tr>
        </table>
        <uc1:EditInfo ID="EditInfo1" runat="server" />
    </form>
</body>
</html>
