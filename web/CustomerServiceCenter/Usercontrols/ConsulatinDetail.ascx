<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Usercontrols_ConsulatinDetail" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<script type="text/javascript">
    function showType(type) {
        document.getElementById("trToEnginer").style.display = type == "1" ? "" : "none";
        document.getElementById("trProcessResult").style.display = type == "2" ? "" : "none";
    }
</script>
<table>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ServiceNo %>" /></td><td><asp:Label ID="lblServiceNO" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustNo %>" /></td><td><asp:Label ID="lblCustNO" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_RequestTime %>" /></td><td><asp:Label ID="lbConsultionTime" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:Label ID="lblCustName" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:Label ID="lblContactName" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:Label ID="lblContactPhone" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactAddress %>" /></td><td colspan="3"><asp:Label ID="lblAddress" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_RequestType %>" /></td><td><asp:Label ID="lblType" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:Label ID="lblEmer" runat="server" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ConsultationContent %>" /></td><td colspan="3"><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ReplyRequested %>" /></td><td colspan="3"><asp:Label ID="lblIsRequest" runat="server" /></td></tr>
    <tr id="trToEnginer"><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RepliedBy %>" /></td><td colspan="3"><asp:Label ID="lblToEnginer" runat="server" /></td></tr>
    <tr id="trProcessResult"><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Result %>" /></td><td colspan="3"><asp:TextBox ID="txtProcessResult" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Agent %>" /></td><td colspan="3"><asp:Label ID="lblAgent" runat="server" /></td></tr>
</table>
<uc1:EditInfo ID="EditInfo1" runat="server" />
