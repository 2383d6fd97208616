<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_AddressProperty" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<asp:Button ID="btnNew" Text="<%$ Lang:新建 %>" runat="server" OnClick="btnNew_Click" />
<asp:Button ID="btnDelete" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDelete_Click" />
<asp:GridView ID="gvAddress" runat="server" AutoGenerateColumns="false" DataKeyNames="CA_KEY" OnRowDataBound="gvAddress_RowDataBound">
    <Columns>
        <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
            <HeaderTemplate><input type="checkbox" onclick="showChecked(this)" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
            <ItemTemplate><asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="ibtnEdit_Click" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="CA_ADDR_TYP" HeaderText="<%$ Lang:CustomerResource_AddressType %>" />
        <asp:BoundField DataField="CA_ADDR_COUNTRY" HeaderText="<%$ Lang:CustomerResource_Country %>" />
        <asp:BoundField DataField="CA_ADDR_STATE" HeaderText="<%$ Lang:CustomerResource_Province %>" />
        <asp:BoundField DataField="CA_ADDR_LINE1" HeaderText="<%$ Lang:CustomerResource_Address %>" />
        <asp:BoundField DataField="CA_ADDR_ZIP_CD" HeaderText="<%$ Lang:CustomerResource_ZipCode %>" />
    </Columns>
</asp:GridView>
<cc1:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged"></cc1:AspNetPager>
