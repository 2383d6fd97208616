<%@ Control Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Usercontrols_UC_Query_Analyse" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/PageFunctions.js") %>'></script>
<script type="text/javascript">var PageTexts = { confirm: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Confirm") %>', warn: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Warn") %>' };
function SetCustPanel(all) { document.getElementById('hidInfo').value = all; document.getElementById('<%= trCustAll.ClientID %>').style.display = all ? '' : 'none'; document.getElementById('<%= trCustGroup.ClientID %>').style.display = all ? 'none' : ''; }</script>
<table>
    <tr>
        <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QueryDate %>" /><input id="txtStartDate" type="text" runat="server" /> - <input id="txtEndDate" type="text" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:RadioButtonList ID="radInterval" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="Month" Selected="True" Text="<%$ Lang:月 %>" />
            <asp:ListItem Value="Quarter" Text="<%$ Lang:COMMON_List_Quarter %>" />
        </asp:RadioButtonList></td>
    </tr>
    <tr>
        <td><asp:RadioButton ID="radCustAll" runat="server" GroupName="Cust" Checked="true" Text="<%$ Lang:COMMON_List_AllCustomers %>" onclick="SetCustPanel(true)" />
            <asp:RadioButton ID="radCustGroup" runat="server" GroupName="Cust" Text="<%$ Lang:KHQ %>" onclick="SetCustPanel(false)" /></td>
    </tr>
    <tr id="trCustAll" runat="server">
        <td></td>
    </tr>
    <tr id="trCustGroup" runat="server">
        <td>
            <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:MarketAnalysis_SelectCustGroup %>" OnClick="btnAdd_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
            <asp:GridView ID="gvCustGroup" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSingle" runat="server" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="custGroupName" HeaderText="<%$ Lang:MarketAnalysis_CustomerGroupName %>" />
                    <asp:BoundField DataField="count" HeaderText="<%$ Lang:MarketAnalysis_CustomerCount %>" />
                    <asp:BoundField DataField="createDate" HeaderText="<%$ Lang:MarketAnalysis_CreateDate %>" />
                    <asp:BoundField DataField="custGroupKey" HeaderText="<%$ Lang:CustomerService_No %>" />
                </Columns>
            </asp:GridView>
        </td>
    </tr>
</table>
