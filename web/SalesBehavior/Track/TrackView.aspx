<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Track_TrackView" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_FollowUpContact %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactNo %>" /></td><td><asp:Label ID="labNO" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:Label ID="labCustName" runat="server" /> <asp:Label ID="labCustNo" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:Label ID="labLinkMan" runat="server" /> <asp:Label ID="labCcmNO" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactPhone %>" /></td><td><asp:Label ID="labTel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerAddress %>" /></td><td><asp:Label ID="labAddress" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunitySubject %>" /></td><td><asp:Label ID="labSalesTheme" runat="server" /> <asp:Label ID="labSalesNo" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Owner %>" /></td><td><asp:Label ID="labEmployeeNo" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_AppointmentTime %>" /></td><td><asp:Label ID="labTrackDate" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactType %>" /></td><td><asp:Label ID="labTrackType" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactSubject %>" /></td><td><asp:TextBox ID="txtTrackTheme" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_VisitContent %>" /></td><td><asp:TextBox ID="txtTrackContent" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactResult %>" /></td><td><asp:TextBox ID="txtResult" runat="server" ReadOnly="true" /><br /><asp:TextBox ID="txtDescript" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactTime %>" /></td><td><asp:Label ID="labResultDate" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_MessageReminder %>" /></td><td><asp:Label ID="labMessage" runat="server" /></td></tr>
        </table>
        <uc1:EditInfo ID="EditInfo1" runat="server" />
    </form>
</body>
</html>
