<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_ReSearchAnalyse" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_QuestionnaireAnalysis %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireName %>" /></td>
                <td>
                    <asp:DropDownList ID="ddlQues" runat="server" />
                    <asp:ImageButton ID="ibtnDetail" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_Title_QuestionnaireDetail %>" />
                </td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CUS_STAT_CD %>" /></td><td><asp:DropDownList ID="ddlCust" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><asp:TextBox ID="txtBeginTime" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /></td><td><asp:TextBox ID="txtEndTime" runat="server" /></td>
            </tr>
        </table>
        <asp:Panel ID="panelCustGroup" runat="server">
            <asp:Literal runat="server" Text="<%$ Lang:KHQ %>" />
            <asp:ListBox ID="lstCustGroup" runat="server" SelectionMode="Multiple" />
            <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:MarketAnalysis_SelectCustGroup %>" OnClick="btnAdd_Click" />
            <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:COMMON_Button_Remove %>" OnClick="btnDel_Click" Enabled="false" />
        </asp:Panel>
        <asp:Button ID="btnAnalyse" runat="server" Text="<%$ Lang:COMMON_Markup_Analyze %>" OnClick="btnAnalyse_Click" />
        <div><asp:Label ID="lbJoinNum" runat="server" /></div>
        <div><asp:Label ID="lbRelateToNum" runat="server" /></div>
        <asp:GridView ID="gvAnalyseList" runat="server" AutoGenerateColumns="false" ShowHeader="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <div><%# Eval("INV_QUST_SEQ") %>. <%# HttpUtility.HtmlEncode(Eval("INV_QUST_TEXT")) %></div>
                        <asp:Repeater ID="rptItems" runat="server" DataSource='<%# GetDataSource(Eval("INV_QUST_ID").ToString()) %>'>
                            <ItemTemplate>
                                <div class="item"><%# GetWord(Eval("seq").ToString()) %>. <%# HttpUtility.HtmlEncode(Eval("INV_QUST_ITEM_TEXT")) %>: <%# Eval("seqcount") %> (<%# GetLong(Eval("seqcount").ToString(), Eval("total").ToString()) %>%)
                                    <span style="display:inline-block;background:red;height:8px;width:<%# GetDivLong(GetLong(Eval("seqcount").ToString(), Eval("total").ToString())) %>px"></span></div>
                            </ItemTemplate>
                        </asp:Repeater>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
