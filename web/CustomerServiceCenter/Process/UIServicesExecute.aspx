<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Process_UIServicesExecute" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ServiceExecution %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Literal ID="ltl_Service_Type" runat="server" /></h3>
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ServiceNo %>" /></td><td><asp:TextBox ID="txt_Object_Id" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txt_Customer" runat="server" ReadOnly="true" /><asp:HiddenField ID="hid_CustKey" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:TextBox ID="txt_Contact" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:TextBox ID="txt_Contact_Phone" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactAddress %>" /></td><td colspan="3"><asp:TextBox ID="txt_Contact_Address" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Type %>" /></td><td><asp:DropDownList ID="drp_Cons_Type" runat="server" Enabled="false" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:DropDownList ID="drp_Emer_CD" runat="server" Enabled="false" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /></td><td colspan="3"><asp:TextBox ID="txt_Cons_Content" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Submitby %>" /></td><td><asp:TextBox ID="txt_Create_By" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SubmittedAt %>" /></td><td><asp:TextBox ID="txt_Create_DT" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingContent %>" /></td><td colspan="3"><asp:TextBox ID="txt_Process_Content" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr id="trType" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingMethod %>" /></td><td><asp:DropDownList ID="drp_Execute_Type" runat="server" Enabled="false" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_PlannedExecutionDate %>" /></td><td><asp:TextBox ID="txt_Intending_Execute_DT" runat="server" ReadOnly="true" /></td></tr>
            <tr id="trSolution" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Solution %>" /></td><td colspan="3"><asp:TextBox ID="txt_Solution" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_dealWith %>" /></td><td><asp:TextBox ID="txt_Process_By" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_ProcessDT %>" /></td><td><asp:TextBox ID="txt_Process_DT" runat="server" ReadOnly="true" /></td></tr>
        </table>
        <table id="tbexec" runat="server">
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExecutionDate %>" /></td><td><asp:TextBox ID="txt_real_Execute_DT" runat="server" /><asp:Label ID="lab_DTAlert" runat="server" Visible="false" Text="<%$ Lang:COMMON_Markup_TheExecutionDateCannotBeLaterThanToday %>" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Executor %>" /></td><td><asp:TextBox ID="txt_Execute_EMP" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExecutionContent %>" /><span id="isTsC" runat="server">*</span></td><td colspan="3"><asp:TextBox ID="txt_Execute_Content" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExecutionResult %>" /><span id="isTsR" runat="server">*</span></td><td colspan="3"><asp:TextBox ID="txt_Execute_Result" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="btn_Save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btn_Save_Click" />
        <asp:Button ID="btn_Cancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" />
    </form>
</body>
</html>
