<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerRival_UpdateRivalprod" %>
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
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_ProductName %>" /> <asp:TextBox ID="txt_Pname" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_ProductClass %>" /> <asp:TextBox ID="txt_Ptype" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_Specification %>" /> <asp:TextBox ID="txt_Pspec" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_Model %>" /> <asp:TextBox ID="txt_Pmode" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Pkg %>" /> <asp:TextBox ID="txt_Punit" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_Price %>" /> <asp:TextBox ID="txt_Pprice" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:CustomerRival_MarketDate %>" /> <asp:TextBox ID="txt_Pmarketdate" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:AddRivalinfo_ProductMain %>" /> <asp:CheckBox ID="chk_ismain" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:CustomerRival_Merit %>" /> <asp:TextBox ID="txt_Pmerit" runat="server" TextMode="MultiLine" />
            <asp:Label ID="confineLength1" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:CustomerRival_Defect %>" /> <asp:TextBox ID="txt_Pdefect" runat="server" TextMode="MultiLine" />
            <asp:Label ID="confineLength2" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Summary %>" /> <asp:TextBox ID="txt_Pintro" runat="server" TextMode="MultiLine" />
            <asp:Label ID="confineLength3" runat="server" />
            <asp:Literal runat="server" Text="<%$ Lang:CustomerRival_Situation %>" /> <asp:TextBox ID="txt_Pnowcircs" runat="server" TextMode="MultiLine" />
            <asp:Label ID="Label1" runat="server" />
            <uc1:ShowEditByInfo ID="ShowEditByInfo1" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="Button1_Click" />
        </div>
    </form>
</body>
</html>
