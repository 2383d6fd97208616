<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_CareAndWake_RemindMsgList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title></title>
    <script type="text/javascript">
        function ViewInfo(url) { window.open(url); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_AwokeType %>" /> <asp:DropDownList ID="ddlAlertType" runat="server" />
        <asp:RadioButtonList ID="radlReceived" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1" Text="<%$ Lang:COMMON_List_Read %>" />
            <asp:ListItem Value="0" Text="<%$ Lang:COMMON_List_Unread %>" Selected="True" />
            <asp:ListItem Value="" Text="<%$ Lang:全部 %>" />
        </asp:RadioButtonList>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerService_Date %>" /> <asp:TextBox ID="txtStartTime" runat="server" /> - <asp:TextBox ID="txtEndTime" runat="server" />
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /> <asp:TextBox ID="txtContent" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="Button1_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" OnClick="btnCancel_Click" />
        <asp:GridView ID="grList" runat="server" AutoGenerateColumns="False" AllowPaging="True" PagerSettings-Visible="False" OnRowDataBound="grList_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:TX %>">
                    <ItemTemplate><asp:Image ID="imgHasReaded" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RMD_TYPE_NAME" HeaderText="<%$ Lang:SystemSetting_AwokeType %>" />
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_Content %>">
                    <ItemTemplate><asp:LinkButton ID="lkRemind" runat="server" OnClick="lkRemind_Click" ToolTip='<%# Eval("RMD_TEXT") %>'><%# TrimContent(Eval("RMD_TEXT")) %></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_CustName %>">
                    <ItemTemplate><a href='<%# GetDetailPageURL(Eval("RMD_TYPE"), Eval("RMD_KEY"), Eval("RMD_NO")) %>' target="_blank"><%# Eval("CUS_NM_LINE") %></a></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RMD_TRUE_DT" DataFormatString="{0:yyyy-MM-dd}" HeaderText="<%$ Lang:CustomerService_Date %>" />
                <asp:BoundField DataField="RMD_RECEIVED_FG_NAME" HeaderText="<%$ Lang:SystemSetting_Status %>" />
                <asp:BoundField DataField="EMP_NAME" HeaderText="<%$ Lang:SalesBehavior_lblemployee %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" OnPageChanged="pagerItem_PageChanged" />
        <asp:HiddenField ID="hidFieldPageIndex" runat="server" />
        <asp:Button ID="btnChangeReaded" runat="server" Text="<%$ Lang:RemindMsgList_ChangeReaded %>" OnClick="btnChangeReaded_Click" />
        <asp:Button ID="btnPostBask" runat="server" OnClick="btnPostBask_Click" Style="display: none;" />
    </form>
</body>
</html>
