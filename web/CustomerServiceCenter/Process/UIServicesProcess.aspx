<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Process_UIServicesProcess" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:FWCL %>" /></title>
    <script type="text/javascript">
        function executed(flag) {
            var rows = ["trSolution", "trExecutor", "trIntending"];
            for (var i = 0; i < rows.length; i++) document.getElementById(rows[i]).style.display = flag == "1" ? "" : "none";
        }
    </script>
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
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingContent %>" /></td><td colspan="3"><asp:TextBox ID="txt_Process_Content" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingMethod %>" /></td><td><asp:DropDownList ID="drp_Execute_Type" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Executed %>" /></td><td><asp:RadioButton ID="rbt_Yes" runat="server" GroupName="Execute" Text="<%$ Lang:是 %>" /><asp:RadioButton ID="rbt_No" runat="server" GroupName="Execute" Text="<%$ Lang:否 %>" /></td></tr>
            <tr id="trSolution"><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Solution %>" /></td><td colspan="3"><asp:TextBox ID="txt_Solution" runat="server" TextMode="MultiLine" /></td></tr>
            <tr id="trExecutor"><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Executor %>" /></td><td colspan="3"><asp:TextBox ID="txt_Process_By" runat="server" /><asp:ImageButton ID="ibtn_Find_Custoemr" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="ImageButton1_Click" /></td></tr>
            <tr id="trIntending"><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_PlannedExecutionDate %>" /></td><td colspan="3"><asp:TextBox ID="txt_Intending_Execute_DT" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Processed2 %>" /></td><td colspan="3"><asp:CheckBox ID="chk_isCompleted" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btn_Save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btn_Save_Click" />
        <asp:Button ID="btn_Cancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btn_Cancel_Click" />
    </form>
</body>
</html>
