<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_CustomerComments" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/PageFunctions.js") %>'></script>
<asp:Panel ID="pnlControl" runat="server">
    <asp:Button ID="btnNew" Text="<%$ Lang:新建 %>" runat="server" OnClick="btnNew_Click" />
    <asp:Button ID="btnDelete" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDelete_Click" />
    <asp:GridView ID="gvComments" runat="server" AutoGenerateColumns="false" DataKeyNames="CCO_KEY" OnRowDataBound="gvComments_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <HeaderTemplate><input type="checkbox" onclick="showChecked(this)" /></HeaderTemplate>
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
                <ItemTemplate><asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="ibtnEdit_Click" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="CCO_CMNT_LINE" HeaderText="<%$ Lang:COMMON_Markup_Content %>" />
            <asp:BoundField DataField="CCO_CREATE_BY" HeaderText="<%$ Lang:COMMON_EditInfo_CreateBy %>" />
            <asp:BoundField DataField="CCO_CREATE_DT" HeaderText="<%$ Lang:Report_CreatedDate %>" DataFormatString="{0:d}" />
        </Columns>
    </asp:GridView>
    <cc1:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged"></cc1:AspNetPager>
</asp:Panel>
