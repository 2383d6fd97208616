<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Process_UICustVisit" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:KHHF %>" /></title>
    <script type="text/javascript">
        function ViewConsuInfo(str) {
            var url = '<%= ResolveUrl("~/ModalDialogFrame.aspx") %>?title=KHHF&linkPath=CustomerServiceCenter/Process/UICreateCustVisit.aspx&str=' + str;
            if (window.showModalDialog(url, window, 'dialogWidth:620px;dialogHeight:680px;') != 1) event.returnValue = false;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txt_Customer" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustType %>" /></td>
                <td>
                    <asp:DropDownList ID="drp_Cust_Type" runat="server">
                        <asp:ListItem Value="" Text="" />
                        <asp:ListItem Value="1" Text="<%$ Lang:COMMON_List_Individual %>" />
                        <asp:ListItem Value="2" Text="<%$ Lang:COMMON_List_Enterprise %>" />
                    </asp:DropDownList>
                </td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ServiceType %>" /></td>
                <td>
                    <asp:DropDownList ID="drp_Services_Type" runat="server">
                        <asp:ListItem Value="" Text="" />
                        <asp:ListItem Value="1" Text="<%$ Lang:咨询 %>" />
                        <asp:ListItem Value="2" Text="<%$ Lang:投诉 %>" />
                    </asp:DropDownList>
                </td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ServiceStatus %>" /></td>
                <td>
                    <asp:DropDownList ID="drp_Service_Status" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drp_Service_Status_SelectedIndexChanged">
                        <asp:ListItem Value="1" Text="<%$ Lang:COMMON_List_Processed %>" />
                        <asp:ListItem Value="2" Text="<%$ Lang:COMMON_List_Executed %>" />
                        <asp:ListItem Value="3" Text="<%$ Lang:COMMON_Markup_Visited %>" />
                    </asp:DropDownList>
                </td>
            </tr>
            <tr id="trVisit" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:Report_Satisfaction %>" /></td><td><asp:DropDownList ID="drp_Satisfaction" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_VisitingEmployee %>" /></td><td><asp:TextBox ID="txt_Create_By" runat="server" /><asp:ImageButton ID="btn_Find_Emp" runat="server" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="btn_Find_Emp_Click" /></td>
            </tr>
            <tr id="trDate" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_VisitStartTime %>" /></td><td><asp:TextBox ID="txt_Visit_StartDT" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_VisitEndTime %>" /></td><td><asp:TextBox ID="txt_Visit_EndDT" runat="server" /></td>
            </tr>
        </table>
        <asp:HiddenField ID="hidFieldPageIndex" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="But_Clear" runat="server" Text="<%$ Lang:COMMON_Button_Empty %>" OnClick="But_Clear_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        <asp:GridView ID="grCustVisit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="grCustVisit_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_CustName %>">
                    <ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="LinkButton1_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:Cust_Import_Col_CCM_NAME %>" DataField="CCM_NAME" />
                <asp:BoundField HeaderText="<%$ Lang:CustomerResource_CustType %>" DataField="CUS_STAT_CD" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ServiceType %>" DataField="ServicesType" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ServiceStatus %>" DataField="ServicesSatus" />
                <asp:BoundField HeaderText="<%$ Lang:Report_Satisfaction %>" DataField="CDE_CODE_DESCR" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_VisitingEmployee %>" DataField="EMP_NAME" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_VisitTime %>" DataField="CV_VISIT_DT" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" PageSize="10" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged" />
    </form>
</body>
</html>
