<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Usercontrols_RptProductComplaint" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Panel ID="pnlCond1" runat="server">
    <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_StartDate %>" /><asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
    <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /><asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
    <asp:Literal runat="server" Text="<%$ Lang:产品 %>" /><asp:ListBox ID="lstSearchIn" runat="server" SelectionMode="Multiple"></asp:ListBox>
    <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_LABEL_PROD_SELECT %>" OnClick="btnAdd_Click" />
    <asp:Button ID="btnRemove" runat="server" Text="<%$ Lang:COMMON_Button_Remove %>" Enabled="False" OnClick="btnRemove_Click" />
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
