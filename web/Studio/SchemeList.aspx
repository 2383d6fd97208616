<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_SchemeList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYButton ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_Title %>" /></td><td><asp:TextBox ID="txtTitle" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CODE_DESCR_SCH_PRIORITY_CAPTION %>" /></td><td><asp:DropDownList ID="ddlPriority" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_CurrentStatus %>" /></td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><ky:MinDate ID="txtStartDT" runat="server" /> - <ky:MaxDate ID="txtEndDT" runat="server" /></td></tr>
        </table>
        <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <ky:KYGridView ID="gvList" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnRowDataBound="gvList_RowDataBound" OnSorting="gvList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("SCH_KEY") %>' /><asp:HiddenField ID="hfCreate" runat="server" Value='<%# Eval("SCH_CREATE_BY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="SCH_TITLE">
                    <ItemTemplate><asp:LinkButton ID="lbtnTitle" runat="server" Text='<%# Eval("SCH_TITLE") %>' OnClick="lbtnTitle_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCH_PRIORITY_NM" SortExpression="SCH_PRIORITY" />
                <asp:BoundField DataField="SCH_START_DT" SortExpression="SCH_START_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="SCH_END_DT" SortExpression="SCH_END_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="SCH_STATUS_NM" SortExpression="SCH_STATUS_CD" />
                <asp:BoundField DataField="SCH_SOURCE" SortExpression="SCH_SOURCE" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
        <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:HiddenField ID="hfLoad" runat="server" />
        <input type="hidden" id="hfSortField" runat="server" /><input type="hidden" id="hfSortDirection" runat="server" />
    </form>
</body>
</html>
