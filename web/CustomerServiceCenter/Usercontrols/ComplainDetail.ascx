<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Usercontrols_ComplainDetail" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<script type="text/javascript">
    function showType(type) {
        document.getElementById("trTo").style.display = type == "1" ? "" : "none";
        document.getElementById("trResult").style.display = type == "2" ? "" : "none";
    }
</script>
<table>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_ComplaintNo %>" /></td><td><asp:Label ID="lblServiceNO" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustNo %>" /></td><td><asp:Label ID="lblCustNO" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_ComplaintTime %>" /></td><td><asp:Label ID="lbComTime" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:Label ID="lblCustName" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:Label ID="lblContactName" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:Label ID="lblContactPhone" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactAddress %>" /></td><td colspan="3"><asp:Label ID="lblAddress" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_ComplainType %>" /></td><td><asp:Label ID="lblType" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:Label ID="lblUrgenceType" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_ComplaintObject %>" /></td><td colspan="3"><asp:Label ID="lblObject" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ComplaintDescription %>" /></td><td colspan="3"><asp:TextBox ID="txtcontent" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerOpinion %>" /></td><td colspan="3"><asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr id="trTo"><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_dealWith %>" /></td><td colspan="3"><asp:Label ID="lblToEmployee" runat="server" /></td></tr>
    <tr id="trResult"><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Result %>" /></td><td colspan="3"><asp:TextBox ID="txtResult" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /></td><td colspan="3"><asp:Label ID="lblOperator" runat="server" /></td></tr>
</table>
<uc1:EditInfo ID="EditInfo1" runat="server" />
