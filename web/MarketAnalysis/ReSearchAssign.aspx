<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_ReSearchAssign" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvCustGropList" runat="server" AutoGenerateColumns="False" DataKeyNames="CG_CUST_GRP_KEY"
            OnSelectedIndexChanged="gvCustGropList_SelectedIndexChanged">
            <Columns>
                <asp:CommandField ShowSelectButton="True" SelectText="<%$ Lang:COMMON_Button_Select %>" />
                <asp:BoundField DataField="CG_GRP_DESC" HeaderText="<%$ Lang:MarketAnalysis_CustomerGroupName %>" />
                <asp:BoundField DataField="CG_CUST_GRP_CNT" HeaderText="<%$ Lang:MarketAnalysis_CustomerCount %>" />
                <asp:BoundField DataField="CREATEBY" HeaderText="<%$ Lang:MarketAnalysis_CreateUser %>" />
            </Columns>
        </asp:GridView>
        <asp:GridView ID="gvQuestList" runat="server" AutoGenerateColumns="False" DataKeyNames="INV_ID"
            OnRowDataBound="gvQuestList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_QuestionnaireName %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="lkbtnQuesnire" runat="server" Text='<%# Eval("INV_NAME") %>'></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="INV_TYPE_DESCR" HeaderText="<%$ Lang:COMMON_Markup_QuestionnaireType %>" />
                <asp:BoundField DataField="INV_STATE_DESCR" HeaderText="<%$ Lang:COMMON_Markup_QuestionnaireStatus %>" />
                <asp:BoundField DataField="INV_START_DT" HeaderText="<%$ Lang:Studio_StartDate %>" />
                <asp:BoundField DataField="INV_END_DT" HeaderText="<%$ Lang:MarketAnalysis_EndDate %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="ANPageQues" runat="server" OnPageChanged="ANPageQues_PageChanged">
        </cc1:AspNetPager>
        <asp:Button ID="btnSelect" runat="server" Text="&gt;&gt;" OnClick="btnSelect_Click" />
        <asp:GridView ID="gvQuesListSelect" runat="server" AutoGenerateColumns="False" DataKeyNames="INV_ID"
            OnRowDataBound="gvQuesListSelect_RowDataBound" OnRowDeleting="gvQuesListSelect_RowDeleting">
            <Columns>
                <asp:BoundField DataField="INV_NAME" HeaderText="<%$ Lang:COMMON_Markup_QuestionnaireName %>" />
                <asp:CommandField ShowDeleteButton="True" ButtonType="Image" DeleteImageUrl="~/images/delete.gif" DeleteText="<%$ Lang:删除 %>" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
