<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustInfo_CustSearch" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<table>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /><asp:TextBox ID="txtCustName" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustType %>" /><asp:DropDownList ID="ddlCustType" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ContactTel %>" /><asp:TextBox ID="txtPhoneNo" runat="server" /></td>
        <td><asp:Button ID="btSearch" Text="<%$ Lang:COMMON_Button_Query %>" runat="server" OnClick="btSearch_Click" /><asp:Button ID="btnMore" Text="<%$ Lang:COMMON_Button_More %>" runat="server" OnClientClick="return false;" /><asp:HiddenField ID="hidValue" runat="server" /></td>
    </tr>
    <tr id="trMore" style="display:none">
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /><asp:TextBox ID="txtAddress" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_AreaCode %>" /><asp:TextBox ID="txtPhoneArea" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OrderNo %>" /><asp:TextBox ID="txtOrderId" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Owner %>" /><asp:TextBox ID="txtInculdEmp" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CUS_ORIGIN_CD %>" /><asp:DropDownList ID="ddlResource" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustStatus %>" /><asp:DropDownList ID="ddlCustStatus" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:KHQ %>" /><asp:DropDownList ID="ddlGroup" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_MarketArea %>" /><asp:DropDownList ID="ddlArea" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Contact %>" /><asp:TextBox ID="txtLinkMan" runat="server" /></td>
    </tr>
</table>
<asp:Button ID="btnNewCust" Text="<%$ Lang:XJKH %>" runat="server" OnClick="btnNewCust_Click" />
<asp:Button ID="btnDelete" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDelete_Click" />
<asp:Button ID="btnUnite" Text="<%$ Lang:KHHB %>" runat="server" OnClick="btnUnite_Click" />
<asp:Button ID="btnOK" Text="<%$ Lang:COMMON_Button_OK %>" runat="server" Visible="false" OnClick="btnOK_Click" />
<asp:Button ID="btnPrint" Text="<%$ Lang:COMMON_Button_Print %>" runat="server" />
<asp:LinkButton ID="lbDoPostBack" runat="server" OnClick="lbDoPostBack_Click" />
<asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="false" DataKeyNames="CUST_KEY" OnRowDataBound="gvCustList_RowDataBound">
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><asp:CheckBox ID="chkHeader" runat="server" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
            <ItemTemplate><asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="ibtnEdit_Click" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_CustName %>">
            <ItemTemplate><asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustomerName_Click" /><asp:Label ID="lblCustKey" runat="server" Visible="false" Text='<%# Eval("CUST_KEY") %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_CustType %>">
            <ItemTemplate><asp:Label ID="lblCustType" runat="server" Text='<%# GetCustomerType(Convert.ToString(Eval("CUS_TYP_CD"))) %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="CUS_PHONE_NO" HeaderText="<%$ Lang:CustomerResource_TelNo %>" />
        <asp:BoundField DataField="empName" HeaderText="<%$ Lang:CustomerResource_Owner %>" />
    </Columns>
</asp:GridView>
<cc1:AspNetPager ID="pageCustomer" runat="server" PageSize="10" OnPageChanged="pageCustomer_PageChanged"></cc1:AspNetPager>
