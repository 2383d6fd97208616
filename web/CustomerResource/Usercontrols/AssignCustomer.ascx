<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_AssignCustomer" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<table>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /><asp:TextBox ID="txtCustName" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_TelNo %>" /><asp:TextBox ID="txtPhoneNo" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_AssignStatus %>" /><asp:DropDownList ID="ddlAssignStatus" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:员工 %>" /><asp:TextBox ID="txtEmployee" runat="server" /><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_EmpNo %>" /><asp:TextBox ID="txtEmpId" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Department %>" /><asp:DropDownList ID="ddlDepart" runat="server" /></td>
        <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Post %>" /><asp:DropDownList ID="ddlJob" runat="server" /></td>
        <td><asp:Button ID="btSearch" Text="<%$ Lang:COMMON_Button_Query %>" runat="server" OnClick="btSearch_Click" /><asp:Button ID="btnAssign" Text="<%$ Lang:COMMON_Markup_Assign %>" runat="server" OnClick="btnAssign_Click" /></td>
    </tr>
</table>
<asp:GridView ID="gvCustomer" runat="server" AutoGenerateColumns="false" DataKeyNames="CUST_KEY">
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><input type="checkbox" onclick="showChecked(this)" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="CUS_NM_LINE" HeaderText="<%$ Lang:CustomerResource_CustName %>" />
        <asp:BoundField DataField="custType" HeaderText="<%$ Lang:CustomerResource_CustType %>" />
        <asp:BoundField DataField="CUS_PHONE_NO" HeaderText="<%$ Lang:CustomerResource_TelNo %>" />
        <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_Owner %>"><ItemTemplate><%# GetEmployeeName(Convert.ToString(Eval("CUS_EMP_ID"))) %></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_Department %>"><ItemTemplate><%# GetEmployeeDepartment(Convert.ToString(Eval("CUS_EMP_ID"))) %></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_Post %>"><ItemTemplate><%# GetEmployeeJob(Convert.ToString(Eval("CUS_EMP_ID"))) %></ItemTemplate></asp:TemplateField>
    </Columns>
</asp:GridView>
<cc1:AspNetPager ID="pageCustomer" runat="server" PageSize="10" OnPageChanged="pageCustomer_PageChanged"></cc1:AspNetPager>
