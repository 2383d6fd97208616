<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesGoal_ShowSalesGoal" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblemployee %>" /></td><td id="tdTaskMan" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_TaskType %>" /></td><td id="tdsalesType" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_target %>" /></td><td id="tdCount" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_START_DATE %>" /></td><td id="tdEffDay" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Period %>" /></td><td id="tdPeriod" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_TargetAmount %>" /></td><td id="tdTotalMoney" runat="server"></td></tr>
        </table>
        <uc1:EditInfo ID="EditInfo1" runat="server" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" OnClientClick="window.close(); return false;" />
        <asp:Label ID="lblMsg" runat="server" />
    </form>
</body>
</html>
