<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_AdvancedCustomSearch" %>
<%@ Register Src="~/Usercontrols/AdvancedSearchControl.ascx" TagName="AdvancedSearchControl" TagPrefix="uc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Name %>" /> <asp:TextBox ID="txtSearchName" runat="server"></asp:TextBox>
        <asp:Button ID="btnSetDefault" runat="server" Text="<%$ Lang:默认 %>" />
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" />
        <asp:Button ID="btnDeleteQuery" runat="server" Text="<%$ Lang:删除 %>" />
        <uc1:AdvancedSearchControl ID="AdvancedSearchControl1" runat="server" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
