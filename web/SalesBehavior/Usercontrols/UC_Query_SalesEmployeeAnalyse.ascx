<%@ Control Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Usercontrols_UC_Query_SalesEmployeeAnalyse" %>
<table>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QueryDate %>" /><input id="txtStartDate" type="text" runat="server" /> - <input id="txtEndDate" type="text" runat="server" /></td>
    </tr>
    <tr>
        <td>
            <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="btnAdd_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
            <asp:GridView ID="gvEmployee" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSingle" runat="server" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="employeeKey" HeaderText="<%$ Lang:SystemSetting_EmpNo %>" />
                    <asp:BoundField DataField="employeeName" HeaderText="<%$ Lang:SystemSetting_EmpName %>" />
                </Columns>
            </asp:GridView>
        </td>
    </tr>
</table>
