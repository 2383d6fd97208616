<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Consultation_Consulatin" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_3141 %>" /></title>
    <script type="text/javascript">
        function DisplayControl(id, hfId) {
            var div = document.getElementById(id), hf = document.getElementById(hfId);
            var show = div.style.display == "none";
            div.style.display = show ? "" : "none";
            hf.value = show ? "1" : "0";
        }
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_RequestType %>" /></td><td><asp:DropDownList ID="ddlConsuType" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:DropDownList ID="ddlUrgency" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ConsultationStartTime %>" /></td><td><asp:TextBox ID="txtRequestStartDate" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ConsultationEndTime %>" /></td><td><asp:TextBox ID="txtRequestEndDate" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ConsultationStatus %>" /></td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingRequested %>" /></td>
                <td>
                    <asp:DropDownList ID="ddlRequestAnswer" runat="server">
                        <asp:ListItem Value="-1" Text="" />
                        <asp:ListItem Value="1" Text="<%$ Lang:是 %>" />
                        <asp:ListItem Value="0" Text="<%$ Lang:否 %>" />
                    </asp:DropDownList>
                </td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Answered %>" /></td>
                <td>
                    <asp:DropDownList ID="ddlHasAnswer" runat="server">
                        <asp:ListItem Value="-1" Text="" />
                        <asp:ListItem Value="1" Text="<%$ Lang:是 %>" />
                        <asp:ListItem Value="0" Text="<%$ Lang:否 %>" />
                    </asp:DropDownList>
                </td>
                <td><asp:Button ID="btnMoreCondition" runat="server" Text="..." /></td>
            </tr>
        </table>
        <div id="moreCondition" style="display:none">
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_AnsweredBy %>" /> <asp:TextBox ID="txtProcessor" runat="server" />
            <asp:HiddenField ID="hfProcesserID" runat="server" />
            <asp:ImageButton ID="imgSelectProcesser" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelectProcesser_Click" />
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /> <asp:TextBox ID="txtCreater" runat="server" />
            <asp:HiddenField ID="hfCreater" runat="server" />
            <asp:ImageButton ID="imgCreater" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelectCreater_Click" />
        </div>
        <asp:HiddenField ID="hfMoreCondition" runat="server" />
        <asp:Button ID="btnQuery" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnQuery_Click1" />
        <asp:Button ID="btnClear" runat="server" Text="<%$ Lang:COMMON_Button_Empty %>" OnClick="btnClear_Click1" />
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomerConsultation %>" OnClick="Button2_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" />
        <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        <asp:Button ID="Button3" runat="server" style="display:none" OnClick="Button3_Click" />
        <asp:Button ID="btnPostBask" runat="server" style="display:none" OnClick="btnPostBask_Click" />
        <asp:GridView ID="grList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="grList_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbItem" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="imgEdit" runat="server" ImageUrl="~/Images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="imgEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_ConsultationNo %>">
                    <ItemTemplate><asp:Label ID="lblNO" runat="server" Text='<%# Eval("CCN_CONS_NO") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_CustName %>">
                    <ItemTemplate><%# Eval("CUS_NM_LINE") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:CustomerService_RequestType %>" DataField="CCN_CONS_TYPE_CD" />
                <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_UrgencyLevel %>" DataField="CCN_EMER_CD" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ProcessingRequested %>" DataField="CCN_ANSWER_FG" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_Answered %>" DataField="HASANSWERED" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ConsultationContent %>" DataField="CCN_CONS_CONTENT" HtmlEncode="false" />
                <asp:BoundField HeaderText="<%$ Lang:Report_CreatedDate %>" DataField="CCN_CREATE_DT" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged" />
        <asp:HiddenField ID="hidFieldPageIndex" runat="server" />
    </form>
</body>
</html>
