<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_QuestionnireList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:DCWJ %>" /></title>
    <style type="text/css">.hide { display: none; }</style>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireName %>" /></td><td><asp:TextBox ID="txtName" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireType %>" /></td><td><asp:DropDownList ID="ddlType" runat="server" /></td>
                <td id="htmlState" runat="server"><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireStatus %>" /></td><td id="htmlStateDll" runat="server"><asp:DropDownList ID="ddlState" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" OnClick="ibtnSearch_Click" />
                </td>
                <td><asp:Label ID="lblCustAnswerStatus" runat="server" Text="<%$ Lang:COMMON_Markup_Surveyed %>" /></td>
                <td>
                    <asp:DropDownList ID="ddlCustAnswerStatus" runat="server">
                        <asp:ListItem Value="" Text="" />
                        <asp:ListItem Value="1" Text="<%$ Lang:是 %>" />
                        <asp:ListItem Value="2" Text="<%$ Lang:否 %>" />
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnClear" runat="server" Text="<%$ Lang:COMMON_Button_Empty %>" OnClick="btnClear_Click" />
        <asp:Button ID="btnCreate" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnCreate_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        <asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvResult_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_QuestionnaireNo %>">
                    <ItemTemplate><asp:LinkButton ID="lbtnInvNo" runat="server" Text='<%# Eval("INV_ID") %>' OnClick="lbtnInvNo_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_QuestionnaireName %>" DataField="INV_NAME" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_QuestionnaireStatus %>" DataField="INV_STATE_DESCR" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_QuestionnaireType %>" DataField="INV_TYPE_DESCR" />
                <asp:BoundField HeaderText="<%$ Lang:Studio_StartDate %>" DataField="INV_START_DT" />
                <asp:BoundField HeaderText="<%$ Lang:MarketAnalysis_EndDate %>" DataField="INV_END_DT" />
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnAdd" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Title_EditQuestionnaire %>" OnClick="ibtnAdd_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnAnswer" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_Title_QuestionnaireAnalysis %>" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="INV_ID" HeaderStyle-CssClass="hide" ItemStyle-CssClass="hide" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="navPager" runat="server" ShowCustomInfo="true" OnPageChanged="navPager_PageChanged" />
    </form>
</body>
</html>
