<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Marketing_SharchMarketing" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:SCTG %>" /></title>
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CampaignNo %>" /> <asp:TextBox ID="txtMarketKey" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CampaignName %>" /> <asp:TextBox ID="txtMarketName" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CampaignStatus %>" /> <asp:DropDownList ID="ddlMarketStatus" runat="server"></asp:DropDownList>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CampaignType %>" /> <asp:DropDownList ID="ddlMarketType" runat="server"></asp:DropDownList>
            <br />
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_StartTime %>" />&gt;= <input id="txtStartBeginDT" runat="server" type="text" />
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_StartTime %>" />&lt;= <input id="txtEndBeginDT" runat="server" type="text" />
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndTime %>" />&gt;= <input id="txtStartEndDT" runat="server" type="text" />
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndTime %>" />&lt;= <input id="txtEndEndDT" runat="server" type="text" />
            <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        </div>
        <div>
            <asp:Button ID="btnCreateMarketing" runat="server" Text="<%$ Lang:COMMON_Markup_NewPromotionActivity %>" OnClick="btnCreateMarketing_Click" />
            <asp:Button ID="btnDeleteMarketing" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDeleteMarketing_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        </div>
        <asp:GridView ID="gvMarketing" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvMarketing_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSingleSelect" runat="server" />
                        <asp:Label ID="lblMarketKey" runat="server" Text='<%# Eval("MKT_KEY") %>' style="display: none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="ibtnEdit_Click" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_PromotionNo %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnMarketKey" runat="server" Text='<%# Eval("MKT_KEY") %>'></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MKT_NAME" HeaderText="<%$ Lang:COMMON_Markup_CampaignName %>" />
                <asp:BoundField DataField="MKT_STATUS_CD" HeaderText="<%$ Lang:COMMON_Markup_CampaignStatus %>" />
                <asp:BoundField DataField="MKT_BEGIN_DATE" HeaderText="<%$ Lang:COMMON_Markup_StartTime %>" DataFormatString="{0:d}" />
                <asp:BoundField DataField="MKT_END_DATE" HeaderText="<%$ Lang:COMMON_Markup_EndTime %>" DataFormatString="{0:d}" />
                <asp:BoundField DataField="MKT_EXPECTED_CHARGE" HeaderText="<%$ Lang:COMMON_Markup_Budget %>" />
                <asp:BoundField DataField="MKT_REAL_CHARGE" HeaderText="<%$ Lang:COMMON_Markup_ActualCost %>" />
                <asp:BoundField DataField="MKT_EXPECTED_OPPORTUNITIES" HeaderText="<%$ Lang:COMMON_Markup_ExpectedOpportunities %>" />
                <asp:BoundField DataField="MKT_REAL_OPPORTUNITIES" HeaderText="<%$ Lang:COMMON_Markup_ActualOpportunities %>" />
                <asp:BoundField DataField="MKT_CHARGE_EMP_NO" HeaderText="<%$ Lang:负责人 %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerMarketing" runat="server" ShowCustomInfo="true" OnPageChanged="pagerMarketing_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
