<%@ Page Language="C#" AutoEventWireup="true" Inherits="PlanOrTaskGeneral" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript" src="../../js/OpenerSubFeature.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_Title %>" /></td><td><asp:TextBox ID="txtTitle" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /></td><td><input type="text" id="txtCreator" runat="server" readonly="readonly" />
                <input type="hidden" id="iptHidEmpNo" runat="server" />
                <asp:ImageButton ID="imgSelectEmployee" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelectEmployee_Click" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_CurrentStatus %>" /></td><td><asp:DropDownList ID="ddlState" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><input type="text" id="iptStartDate1" runat="server" /> - <input type="text" id="iptStartDate2" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" OnClick="btnCancel_Click" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAdd_Click" OnClientClick="return OpenerSubFeature('AddPlanOrTask.aspx','750','450');" />
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
        <asp:GridView ID="gvPlanOrTask" runat="server" AutoGenerateColumns="False" AllowPaging="True" PagerSettings-Visible="False">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="lblPlanId" runat="server" Text='<%# Eval("MT_KEY") %>' Visible="False" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:Studio_Title %>">
                    <ItemTemplate><a href='PlanOrTaskDetail.aspx?id=<%# Eval("MT_KEY") %>' target="_blank"><%# Eval("MT_TITLE") %></a></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MT_BEGIN_DT" HeaderText="<%$ Lang:Studio_StartDate %>" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="MT_END_DT" HeaderText="<%$ Lang:Studio_CompletionDate %>" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField HeaderText="<%$ Lang:Studio_CurrentStatus %>">
                    <ItemTemplate><span class="state"><%# GetNameByCode(Eval("MT_STATUS_CD").ToString(), "state") %></span></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CODE_DESCR_SCH_PRIORITY_CAPTION %>">
                    <ItemTemplate><%# GetNameByCode(Eval("MT_LEVEL_CD").ToString(), "prior") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:Studio_Source %>">
                    <ItemTemplate><%# TaskComeFrom(Eval("MT_KEY")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandName='<%# Eval("MT_KEY") %>' OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
    </form>
</body>
</html>
