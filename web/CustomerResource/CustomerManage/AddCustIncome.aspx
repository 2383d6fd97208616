<%@ Page Language="C#" AutoEventWireup="true" Inherits="UI.CustomerResource_CustomerManage_AddCustIncome" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<html>
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CustIncome %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_IncomeType %>" /></td><td><asp:DropDownList ID="ddlIncomeType" runat="server" /><asp:Label ID="lblType" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerIncome10000 %>" /></td><td><asp:TextBox ID="txtIncomeAmount" runat="server" /><asp:Label ID="lblIncomeAmount" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustIncome_HighAmount %>" /></td><td><asp:TextBox ID="txtTopIncome" runat="server" /><asp:Label ID="lblTopIncome" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustIncome_LowAmount %>" /></td><td><asp:TextBox ID="txtBottomIncome" runat="server" /><asp:Label ID="lblBottomAmount" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustIncome_Source %>" /></td><td><asp:DropDownList ID="ddlIncomeSource" runat="server" /><asp:Label ID="lblIncomeSource" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QueryDate %>" /></td><td><asp:TextBox ID="txtEffDate" runat="server" /><asp:Label ID="lblEfDate" runat="server" /></td></tr>
            <tr><td><uc1:EditInfo ID="eiInfo" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Label ID="lblMsg" runat="server" />
    </form>
</body>
</html>
