<%@ Page Language="C#" AutoEventWireup="true" Inherits="MyStudio_Bulletin_BulletinGeneral" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">var PageTexts = { confirm: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Confirm") %>', warn: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Warn") %>' };</script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_Title %>" /></td><td><asp:TextBox ID="txtTitle" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /></td><td><asp:TextBox ID="txtContent" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_ReleasedTime %>" /></td><td><input type="text" id="issueTime1" runat="server" /> - <input type="text" id="issueTime2" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_ReleasedBy %>" /></td><td><input type="text" id="txtIssueMan" runat="server" readonly="readonly" />
                <input type="hidden" id="iptHidEmpNo" runat="server" />
                <asp:ImageButton ID="imgSelectEmployee" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelectEmployee_Click" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_Validity %>" /></td><td><asp:DropDownList ID="ddlEff" runat="server">
                <asp:ListItem Value="0" Text="<%$ Lang:有效 %>" />
                <asp:ListItem Value="1" Text="<%$ Lang:无效 %>" />
            </asp:DropDownList></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_CurrentStatus %>" /></td><td><asp:DropDownList ID="ddlState" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" OnClick="btnCancel_Click" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAdd_Click" OnClientClick="window.showModalDialog('AddBulletin.aspx');" />
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
        <asp:Button ID="iptDelBatch" runat="server" Text="<%$ Lang:COMMON_Markup_BatchDelete %>" OnClick="iptDelBatch_Click" OnClientClick="window.showModalDialog('../../Studio/Bulletin/DelAfficheBatch.aspx');" />
        <asp:GridView ID="gvBulletin" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" PagerSettings-Visible="False" OnRowDataBound="gvBulletin_RowDataBound" OnSorting="gvBulletin_Sorting">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="ItemKey" runat="server" Text='<%# Eval("MA_KEY") %>' Visible="False" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:Studio_Title %>">
                    <ItemTemplate><a href='../../Studio/Bulletin/ShowBullentin.aspx?id=<%# Eval("MA_KEY") %>' target="_blank"><%# Eval("MA_TITLE") %></a></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MA_ISSUE_DT" HeaderText="<%$ Lang:Studio_ReleasedTime %>" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField HeaderText="<%$ Lang:Studio_ReleasedBy %>">
                    <ItemTemplate><%# GetAfficheIssueNameById(Eval("MA_CREATE_BY")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:Studio_CurrentStatus %>">
                    <ItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# GetAfficheStateName(Eval("MA_STATUS_CD")) %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandArgument='<%# Eval("MA_KEY") %>' OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
    </form>
</body>
</html>
