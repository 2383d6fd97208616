<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_PromotionInfo" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_PromotionsEndAutomaticallyWhenDue %>" /></td><td><asp:RadioButtonList ID="rblEnd1" runat="server" RepeatDirection="Horizontal" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CampaignsEndAutomaticallyWhenDue %>" /></td><td><asp:RadioButtonList ID="rblEnd2" runat="server" RepeatDirection="Horizontal" /></td></tr>
            <tr><td colspan="2"><asp:Label ID="lblMsg" runat="server" /></td></tr>
            <tr><td colspan="2"><asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" /> <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click" /> <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" OnClick="btnCancel_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
