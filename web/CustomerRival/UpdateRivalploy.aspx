<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerRival_UpdateRivalploy" %>
<%@ Register Src="~/CustomerRival/Usercontrols/ShowEditByInfo.ascx" TagName="ShowEditByInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../Javascripts/calendar.js"></script>
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_PloyTitle %>" /> <asp:TextBox ID="txt_Title" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_HoldDate %>" /> <asp:TextBox ID="txt_dt" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_HoldPlace %>" /> <asp:TextBox ID="txt_place" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:负责人 %>" /> <asp:TextBox ID="txt_principal" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ActType %>" /> <asp:TextBox ID="txt_calss" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_PloyEffect %>" /> <asp:TextBox ID="txt_result" runat="server" TextMode="MultiLine" />
            <asp:Label ID="confineLength1" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_PloyContent %>" /> <asp:TextBox ID="txt_text" runat="server" TextMode="MultiLine" />
            <asp:Label ID="confineLength2" runat="server" />
            <asp:Label ID="alert" runat="server" />
            <uc1:ShowEditByInfo ID="ShowEditByInfo1" runat="server" />
            <asp:Button ID="Button2" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="Button2_Click" />
        </div>
    </form>
</body>
</html>
