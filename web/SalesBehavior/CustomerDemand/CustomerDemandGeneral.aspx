<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_CustomerDemand_CustomerDemandGeneral" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:KHXQ %>" /></title>
    <script type="text/javascript">
        var count = 0;
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">var PageTexts = { confirm: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Confirm") %>', warn: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Warn") %>' };</script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td>
                <td>
                    <input id="txtCustName" runat="server" type="text" readonly="readonly" />
                    <asp:TextBox ID="hidCustNo" runat="server" style="display:none" />
                    <asp:ImageButton ID="imgSelectCust" runat="server" ImageUrl="~/images/search.gif" OnClick="imgSelectCust_Click" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" />
                </td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RecordedBy %>" /></td>
                <td>
                    <input id="txtCreator" runat="server" type="text" readonly="readonly" />
                    <input id="iptHidEmpNo" runat="server" type="hidden" />
                    <asp:ImageButton ID="imgSelectEmployee" runat="server" ImageUrl="~/images/search.gif" OnClick="imgSelectEmployee_Click" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" />
                </td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td>
                <td><asp:DropDownList ID="ddlUrgency" runat="server" /></td>
            </tr>
            <tr id="trMore" style="display:none">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemSubject %>" /></td>
                <td><asp:TextBox ID="txtQuestionTheme" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RaisedFrom %>" /></td>
                <td><input id="iptDate1" runat="server" type="text" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RaisedUntil %>" /></td>
                <td><input id="iptDate2" runat="server" type="text" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemDescription %>" /></td>
                <td><asp:TextBox ID="txtDescript" runat="server" /></td>
            </tr>
        </table>
        <input id="hidValue" runat="server" type="hidden" />
        <input id="btnMore" runat="server" type="button" value="..." />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Empty %>" OnClick="btnCancel_Click" />
        <asp:Button ID="Button1" runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomerRequirement %>" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        <asp:GridView ID="gvCustomerDemand" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvCustomerDemand_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_ProblemSubject %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="Link" runat="server" Text='<%# Eval("SCQ_QUEST_TITLE") %>' />
                        <asp:Label ID="ItemKey" runat="server" Visible="false" Text='<%# Eval("SCQ_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_CustName %>">
                    <ItemTemplate><%# getCustNameByCustNo(Eval("SCQ_CUST_KEY")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_UrgencyLevel %>">
                    <ItemTemplate><%# getUrgencyNameByUrgencyNo(Eval("SCQ_QUEST_LEVEL_CD")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_QuestionDate %>" DataField="SCQ_QUEST_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_RecordedBy %>" DataField="emp_Name" />
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_Solved %>">
                    <ItemTemplate><%# getSolveStateByStateNo(Eval("SCQ_QUEST_STATUS_CD")) %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="AspNetPager1" runat="server" ShowCustomInfo="true" OnPageChanged="AspNetPager1_PageChanged" />
    </form>
</body>
</html>
