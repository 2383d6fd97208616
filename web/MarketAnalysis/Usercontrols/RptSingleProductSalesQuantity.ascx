<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Usercontrols_RptSingleProductSalesQuantity" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Panel ID="pnlCond1" runat="server">
    <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_StartDate %>" /><asp:TextBox ID="txtStartDate" runat="server" OnTextChanged="txtStartDate_TextChanged"></asp:TextBox>
    <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /><asp:TextBox ID="txtEndDate" runat="server" OnTextChanged="txtEndDate_TextChanged"></asp:TextBox>
    <asp:RadioButtonList ID="radlCyc" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" OnSelectedIndexChanged="radlCyc_SelectedIndexChanged">
        <asp:ListItem Value="byWeek" Text="<%$ Lang:周 %>"></asp:ListItem>
        <asp:ListItem Value="byMonth" Selected="True" Text="<%$ Lang:月 %>"></asp:ListItem>
        <asp:ListItem Value="byQuarter" Text="<%$ Lang:COMMON_List_Quarter %>"></asp:ListItem>
        <asp:ListItem Value="byYear" Text="<%$ Lang:SalesBehavior_Year %>"></asp:ListItem>
    </asp:RadioButtonList>
    <asp:Literal runat="server" Text="<%$ Lang:产品 %>" /><asp:TextBox ID="txtProduct" runat="server" ReadOnly="True"></asp:TextBox>
    <asp:HiddenField ID="hfProductID" runat="server" />
    <asp:ImageButton ID="imgSelectProduct" ImageUrl="~/images/search.gif" runat="server" AlternateText="<%$ Lang:COMMON_LABEL_PROD_SELECT %>" OnClick="imgSelectProduct_Click" />
    <asp:Button ID="btnQuery" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnQuery_Click" />
    <asp:Button ID="btnShowData" runat="server" Text="<%$ Lang:COMMON_Button_ReportData %>" Visible="False" />
    <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" Visible="False" OnClientClick="window.print(); return false;" />
    <asp:Label ID="lblDesc" runat="server"></asp:Label>
</asp:Panel>
<asp:Panel ID="pnlPreview" runat="server"></asp:Panel>
<asp:Panel ID="pnlChart" runat="server">
    <asp:Label ID="lblCompany" runat="server"></asp:Label>
    <rsweb:ReportViewer ID="rvMain" runat="server"></rsweb:ReportViewer>
</asp:Panel>
