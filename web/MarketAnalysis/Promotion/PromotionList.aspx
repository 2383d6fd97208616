<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Promotion_PromotionList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_2506 %>" /></title>
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">var PageTexts = { confirm: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Confirm") %>', warn: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Warn") %>' };</script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_PlanName %>" /></td><td><asp:TextBox ID="txtPromoName" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_PlanStatus %>" /></td><td><asp:DropDownList ID="ddlPromStatCd" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_StartTime %>" />&gt;=</td><td><input id="txtStartBeginDT" runat="server" type="text" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_StartTime %>" />&lt;=</td><td><input id="txtEndBeginDT" runat="server" type="text" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndTime %>" />&gt;=</td><td><input id="txtStartEndDT" runat="server" type="text" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndTime %>" />&lt;=</td><td><input id="txtEndEndDT" runat="server" type="text" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Markup_NewProductPromotion %>" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        <asp:GridView ID="gvPromotion" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvPromotion_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSingleSelect" runat="server" />
                        <asp:Label ID="lblPromId" runat="server" Visible="false" Text='<%# Eval("PRO_PROM_ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_PromotionNo %>">
                    <ItemTemplate><asp:LinkButton ID="lbtnPromId" runat="server" Text='<%# Eval("PRO_PROM_ID") %>' OnClick="lbtnPromId_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_PlanName %>" DataField="PRO_PROM_NM" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_StartTime %>" DataField="PRO_START_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_EndTime %>" DataField="PRO_END_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_PlanStatus %>" DataField="PRO_STAT_CD" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerPromotion" runat="server" ShowCustomInfo="true" OnPageChanged="pagerPromotion_PageChanged" />
    </form>
</body>
</html>
