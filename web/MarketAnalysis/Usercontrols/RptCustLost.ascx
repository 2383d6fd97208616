<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Usercontrols_RptCustLost" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
    <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_StartDate %>" /><asp:TextBox ID="txtStartDate" runat="server" OnTextChanged="txtStartDate_TextChanged"></asp:TextBox>
    <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /><asp:TextBox ID="txtEndDate" runat="server" OnTextChanged="txtEndDate_TextChanged"></asp:TextBox>
    <asp:RadioButtonList ID="radlCyc" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" OnSelectedIndexChanged="radlCyc_SelectedIndexChanged">
        <asp:ListItem Value="byWeek" Text="<%$ Lang:周 %>"></asp:ListItem>
        <asp:ListItem Value="byMonth" Selected="True" Text="<%$ Lang:月 %>"></asp:ListItem>
        <asp:ListItem Value="byQuarter" Text="<%$ Lang:COMMON_List_Quarter %>"></asp:ListItem>
        <asp:ListItem Value="byYear" Text="<%$ Lang:SalesBehavior_Year %>"></asp:ListItem>
    </asp:RadioButtonList>
    <asp:RadioButtonList ID="radlType" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" OnSelectedIndexChanged="radlType_SelectedIndexChanged">
        <asp:ListItem Value="0" Selected="True" Text="<%$ Lang:COMMON_List_AllCustomers %>"></asp:ListItem>
        <asp:ListItem Value="1" Text="<%$ Lang:KHQ %>"></asp:ListItem>
    </asp:RadioButtonList>
    <asp:Literal runat="server" Text="<%$ Lang:KHQ %>" /><asp:ListBox ID="lstCustGroup" runat="server" SelectionMode="Multiple"></asp:ListBox>
    <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:MarketAnalysis_SelectCustGroup %>" Enabled="False" OnClick="btnAdd_Click" />
    <asp:Button ID="btnRemove" runat="server" Text="<%$ Lang:COMMON_Button_Remove %>" Enabled="False" OnClick="btnRemove_Click" />
    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_LostAfter %>" /><asp:DropDownList ID="ddlLostDef" runat="server"></asp:DropDownList>
    <asp:CheckBox ID="chkShowData" runat="server" AutoPostBack="True" Text="<%$ Lang:COMMON_Button_ReportData %>" OnCheckedChanged="chkShowData_CheckedChanged" />
    <asp:Button ID="btnQuery" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnQuery_Click" />
    <asp:Button ID="btnShowData" runat="server" Text="<%$ Lang:COMMON_Button_ReportData %>" Visible="False" />
    <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" Visible="False" OnClientClick="window.print(); return false;" />
<asp:Panel ID="pnlPreview" runat="server"></asp:Panel>
<asp:Panel ID="pnlChart" runat="server">
    <asp:Label ID="lblCompany" runat="server"></asp:Label>
    <rsweb:ReportViewer ID="rvMain" runat="server"></rsweb:ReportViewer>
</asp:Panel>
<asp:Panel ID="pnlData" runat="server" Visible="False">
    <asp:GridView ID="gvResult" runat="server"></asp:GridView>
</asp:Panel>
