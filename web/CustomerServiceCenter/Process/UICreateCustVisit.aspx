<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Process_UICreateCustVisit" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:KHHF %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">
        function closed() { window.returnValue = 1; window.close(); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ServiceNo %>" /></td><td><asp:TextBox ID="txt_Object_Id" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txt_Customer" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:TextBox ID="txt_Contact" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:TextBox ID="txt_Contact_Phone" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactAddress %>" /></td><td colspan="3"><asp:TextBox ID="txt_Contact_Address" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Type %>" /></td><td><asp:DropDownList ID="drp_Cons_Type" runat="server" Enabled="false" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:DropDownList ID="drp_Emer_CD" runat="server" Enabled="false" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /></td><td colspan="3"><asp:TextBox ID="txt_Cons_Content" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Submitby %>" /></td><td><asp:TextBox ID="txt_Create_By" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SubmittedAt %>" /></td><td><asp:TextBox ID="txt_Create_DT" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingContent %>" /></td><td colspan="3"><asp:TextBox ID="txt_Process_Content" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_dealWith %>" /></td><td><asp:TextBox ID="txt_Process_By" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_ProcessDT %>" /></td><td><asp:TextBox ID="txt_Process_DT" runat="server" ReadOnly="true" /></td></tr>
            <tr id="trType" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingMethod %>" /></td><td><asp:DropDownList ID="drp_Execute_Type" runat="server" Enabled="false" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_PlannedExecutionDate %>" /></td><td><asp:TextBox ID="txt_Intending_Execute_DT" runat="server" ReadOnly="true" /></td></tr>
            <tr id="trsolution" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Solution %>" /></td><td colspan="3"><asp:TextBox ID="txt_Solution" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
        </table>
        <div id="p1" runat="server">
            <table>
                <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Executor %>" /></td><td><asp:TextBox ID="txtExeEmp" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExecutionDate %>" /></td><td><asp:TextBox ID="txt_real_Execute_DT" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExecutionContent %>" /></td><td colspan="3"><asp:TextBox ID="txt_Execute_Content" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
                <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExecutionResult %>" /></td><td colspan="3"><asp:TextBox ID="txt_Execute_Result" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            </table>
        </div>
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_VisitDate %>" /></td><td><asp:TextBox ID="txt_Visit_DT" runat="server" /><asp:Label ID="lab_DTAlert" runat="server" Visible="false" Text="<%$ Lang:COMMON_Markup_TheVisitDateCannotBeLaterThanToday %>" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_VisitingEmployee %>" /></td><td><asp:TextBox ID="txt_CreateBy" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Report_Satisfaction %>" /></td><td><asp:DropDownList ID="drp_Satisfaction" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Visited %>" /></td><td><asp:CheckBox ID="ckVisit" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_VisitContent %>" /><font id="font_CV_Content" runat="server">*</font></td><td colspan="3"><asp:TextBox ID="txt_CV_Content" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="btn_Save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btn_Save_Click" />
        <asp:Button ID="btn_Cancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btn_Cancel_Click" />
    </form>
</body>
</html>
