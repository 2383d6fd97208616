<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_TranCustomer" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<table>
    <tr>
        <td><asp:TextBox ID="txtCustName" runat="server" /></td>
        <td><asp:TextBox ID="txtPhoneNo" runat="server" /></td>
        <td><asp:DropDownList ID="ddlAssignStatus" runat="server" /></td>
        <td><asp:TextBox ID="txtLink" runat="server" /></td>
        <td><asp:TextBox ID="txtAddress" runat="server" /></td>
        <td><asp:DropDownList ID="ddlCustType" runat="server" /></td>
        <td><asp:Button ID="btSearch" runat="server" OnClick="btSearch_Click" /><asp:Button ID="btnAssign" runat="server" OnClick="btnAssign_Click" /></td>
    </tr>
</table>
<asp:GridView ID="gvCustomer" runat="server" AutoGenerateColumns="false" DataKeyNames="CUST_KEY">
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><input type="checkbox" onclick="showChecked(this)" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="CUS_NM_LINE" />
        <asp:BoundField DataField="custType" />
        <asp:BoundField DataField="CUS_PHONE_NO" />
        <asp:BoundField DataField="CUS_ADDR_LINE1" />
        <asp:TemplateField><ItemTemplate><%# GetEmployeeName(Convert.ToString(Eval("CUS_EMP_ID"))) %></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><%# GetCustomerAssignStatus(Convert.ToString(Eval("CUS_EMP_ID"))) %></ItemTemplate></asp:TemplateField>
    </Columns>
</asp:GridView>
<cc1:AspNetPager ID="pageCustomer" runat="server" PageSize="10" OnPageChanged="pageCustomer_PageChanged"></cc1:AspNetPager>
