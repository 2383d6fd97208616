<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_MyCalendar_CalendarList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">var PageTexts = { confirm: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Confirm") %>', warn: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Warn") %>' };</script>
    <script type="text/javascript" src="../../js/OpenerSubFeature.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="txtPrompt" runat="server" />
        <asp:Literal runat="server" Text="<%$ Lang:Studio_MemoTime %>" /> <asp:TextBox ID="txtStartDate" runat="server" /> - <asp:TextBox ID="txtEndDate" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
        <asp:GridView ID="gvCalendar" runat="server" AutoGenerateColumns="False" AllowPaging="True" PagerSettings-Visible="False" OnRowDataBound="gvCalendar_RowDataBound" OnRowCommand="gvCalendar_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="ItemKey" runat="server" Text='<%# Eval("MC_KEY") %>' Visible="False" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MC_DT" HeaderText="<%$ Lang:Studio_MemoTime %>" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField HeaderText="<%$ Lang:Studio_MemoTitle %>">
                    <ItemTemplate><a href='MyCalendarDetail.aspx?id=<%# Eval("MC_KEY") %>' target="_blank"><%# Eval("MC_TITLE") %></a></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MC_CONTENT" HeaderText="<%$ Lang:COMMON_Markup_Content %>" />
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" CommandArgument='<%# Eval("MC_KEY") %>' OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" OnPageChanged="pagerItem_PageChanged" />
    </form>
</body>
</html>
