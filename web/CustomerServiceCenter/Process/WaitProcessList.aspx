<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="CustomerServiceCenter_Process_WaitProcessList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:FWCL %>" /></title>
    <style type="text/css">.hidden { display: none; }</style>
    <script type="text/javascript">
        function DisplayControl(id, hiddenId) {
            var row = document.getElementById(id), flag = document.getElementById(hiddenId);
            var show = flag.value != "1";
            row.style.display = show ? "" : "none";
            flag.value = show ? "1" : "0";
        }
        function getDate() { return true; }
        function Clear() { document.getElementById('Hidden2').value = ''; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Subject %>" /></td><td><asp:TextBox ID="txt_Topic" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txt_Customer" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ServiceType %>" /></td>
                <td>
                    <asp:DropDownList ID="drp_ServiceClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drp_ServiceClass_SelectedIndexChanged">
                        <asp:ListItem Value="1" Text="<%$ Lang:咨询 %>" />
                        <asp:ListItem Value="2" Text="<%$ Lang:投诉 %>" />
                    </asp:DropDownList>
                </td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingStatus %>" /></td><td><asp:DropDownList ID="drp_ExecuteFG" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SubmittedFrom %>" /></td><td><asp:TextBox ID="txt_Commit_StartDT" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SubmittedUntil %>" /></td><td><asp:TextBox ID="txt_Commit_EndDT" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:DropDownList ID="drp_Urgency_Level" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /></td><td><asp:TextBox ID="txt_Content" runat="server" /></td>
            </tr>
            <tr id="moreCondition" style="display:none">
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Submitby %>" /></td><td><asp:TextBox ID="txt_Commit_Emp" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_dealWith %>" /></td><td><asp:TextBox ID="txt_Process_Emp" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Executor %>" /></td><td><asp:TextBox ID="txt_Execute_Emp" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingStartTime %>" /></td><td><asp:TextBox ID="txt_Process_StartDT" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingEndTime %>" /></td><td><asp:TextBox ID="txt_Process_EndDT" runat="server" /></td>
            </tr>
        </table>
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Processed3 %>" /></td>
                <td><asp:RadioButton ID="rbt_Process_True" runat="server" GroupName="Process" Text="<%$ Lang:是 %>" /><asp:RadioButton ID="rbt_Process_False" runat="server" GroupName="Process" Text="<%$ Lang:否 %>" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Executed %>" /></td>
                <td><asp:RadioButton ID="rbt_Exec_True" runat="server" GroupName="Exec" Text="<%$ Lang:是 %>" /><asp:RadioButton ID="rbt_Exec_False" runat="server" GroupName="Exec" Text="<%$ Lang:否 %>" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExecutionStartTime %>" /></td><td><asp:TextBox ID="txt_Exec_StartDT" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExecutionEndTime %>" /></td><td><asp:TextBox ID="txt_Exec_EndDT" runat="server" /></td>
            </tr>
        </table>
        <asp:HiddenField ID="hfEmpId" runat="server" />
        <asp:HiddenField ID="hfMoreCondition" runat="server" Value="0" />
        <asp:HiddenField ID="Hidden2" runat="server" />
        <asp:HiddenField ID="hidFieldPageIndex" runat="server" />
        <asp:Button ID="btn_Search" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnMoreCondition" runat="server" Text="<%$ Lang:COMMON_Markup_MoreConditions %>" />
        <asp:Button ID="btn_Process" runat="server" Text="<%$ Lang:FWCL %>" OnClick="btn_Process_Click" />
        <asp:Button ID="btn_Execute" runat="server" Text="<%$ Lang:COMMON_Markup_ServiceExecution %>" OnClick="btn_Execute_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        <asp:GridView ID="grServicesProcessList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="grServicesProcessList_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                    <ItemTemplate><asp:RadioButton ID="RadioButton1" runat="server" /><input type="hidden" id="Hidden1" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_Subject %>">
                    <ItemTemplate><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="#" Text='<%# Eval("CDS_TITLE") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:CustomerService_CustName %>" DataField="CUS_NM_LINE" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ServiceType %>" DataField="CDS_OBJECT_TYPE_CD" />
                <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_UrgencyLevel %>" DataField="CDE_CODE_DESCR1" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ProcessingStatus %>" DataField="Deal_Status" />
                <asp:BoundField HeaderText="<%$ Lang:CustomerService_dealWith %>" DataField="CDS_LST_MAINT_BY" />
                <asp:BoundField HeaderText="<%$ Lang:CustomerService_ProcessDT %>" DataField="CDS_LST_MAINT_DT" />
                <asp:BoundField DataField="Exe" HeaderStyle-CssClass="hidden" ItemStyle-CssClass="hidden" />
                <asp:BoundField DataField="CDE_EXEC_STAT_FG" HeaderStyle-CssClass="hidden" ItemStyle-CssClass="hidden" />
                <asp:BoundField DataField="CDS_EXECUTE_FG" HeaderStyle-CssClass="hidden" ItemStyle-CssClass="hidden" />
                <asp:BoundField DataField="CDS_DEAL_FG" HeaderStyle-CssClass="hidden" ItemStyle-CssClass="hidden" />
                <asp:BoundField DataField="CDS_DEAL_EMP_NO" HeaderStyle-CssClass="hidden" ItemStyle-CssClass="hidden" />
                <asp:BoundField DataField="CDS_EXECUTE_EMP_NO" HeaderStyle-CssClass="hidden" ItemStyle-CssClass="hidden" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" PageSize="10" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged" />
    </form>
</body>
</html>
