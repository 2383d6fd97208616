<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Process_UICustVisitOP" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:KHHF %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txt_Customer" runat="server" ReadOnly="true" /></td><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:TextBox ID="txt_Contact_Tel" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_VisitDate %>" /></td><td><asp:TextBox ID="txt_Visit_DT" runat="server" /></td><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_VisitingEmployee %>" /></td><td><asp:TextBox ID="txt_CreateBy" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Report_Satisfaction %>" /></td><td colspan="3"><asp:DropDownList ID="drp_Satisfaction" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_VisitContent %>" /></td><td colspan="3"><asp:TextBox ID="txt_Content" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="btn_Save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btn_Save_Click" />
        <asp:Button ID="btn_Cancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btn_Cancel_Click" />
    </form>
</body>
</html>
