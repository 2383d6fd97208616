<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Track_TrackInfo" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_FollowUpContact %>" /></title>
    <script type="text/javascript">
        function ShowOnGoing() { window.returnValue = 1; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactNo %>" /></td><td><asp:Label ID="labNO" runat="server" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td>
                <td><asp:TextBox ID="txtCustName" runat="server" ReadOnly="true" />
                    <asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" OnClick="ibtnSearch_Click" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" />
                    <asp:Label ID="labCustNo" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td>
                <td><asp:DropDownList ID="ddlLinkMan" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLinkMan_SelectedIndexChanged" /></td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactPhone %>" /></td><td><asp:Label ID="labTel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerAddress %>" /></td><td><asp:Label ID="labAddress" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OpportunitySubject %>" /></td><td><asp:Label ID="labSalesTheme" runat="server" /> <asp:Label ID="labSalesNo" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Owner %>" /></td><td><asp:Label ID="labEmployeeNo" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_AppointmentTime %>" /></td><td><input id="txtTrackDate" type="text" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactType %>" /></td><td><asp:DropDownList ID="drpTrackType" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactSubject %>" /></td><td><asp:TextBox ID="txtTrackTheme" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_VisitContent %>" /></td><td><asp:TextBox ID="txtTrackContent" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_MessageReminder %>" /></td><td><asp:CheckBox ID="chkCreateWake" runat="server" /></td></tr>
            <tr id="resultInfo" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactResult %>" /></td>
                <td><asp:TextBox ID="txtResult" runat="server" /><br /><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Description %>" /><asp:TextBox ID="txtDescript" runat="server" TextMode="MultiLine" /></td>
            </tr>
            <tr id="resultDate" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactTime %>" /></td>
                <td><input id="txtResultDate" type="text" runat="server" />
                    <asp:Label ID="Alertdate" runat="server" />
                    <asp:Label ID="lab_DTalert" runat="server" Text="*" Visible="false" /></td>
            </tr>
        </table>
        <uc1:EditInfo ID="EditInfo1" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    </form>
</body>
</html>
