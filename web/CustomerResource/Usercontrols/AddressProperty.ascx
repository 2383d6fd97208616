<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_AddressProperty" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<asp:Button ID="btnNew" runat="server" OnClick="btnNew_Click" />
<asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" />
<asp:GridView ID="gvAddress" runat="server" AutoGenerateColumns="false" DataKeyNames="CA_KEY" OnRowDataBound="gvAddress_RowDataBound">
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><input type="checkbox" onclick="showChecked(this)" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField>
            <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" OnClick="ibtnEdit_Click" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="CA_ADDR_TYP" />
        <asp:BoundField DataField="CA_ADDR_COUNTRY" />
        <asp:BoundField DataField="CA_ADDR_STATE" />
        <asp:BoundField DataField="CA_ADDR_LINE1" />
        <asp:BoundField DataField="CA_ADDR_ZIP_CD" />
    </Columns>
</asp:GridView>
<cc1:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged"></cc1:AspNetPager>
