<%@ Page Language="C#" AutoEventWireup="true" Inherits="LogicExpression" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Category %>" /><asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged"></asp:DropDownList>
        <asp:Literal runat="server" Text="<%$ Lang:FieldSet_FieldCaption %>" /><asp:DropDownList ID="ddlField" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlField_SelectedIndexChanged"></asp:DropDownList>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Operator %>" /><asp:DropDownList ID="ddlOperator" runat="server" OnSelectedIndexChanged="ddlOperator_SelectedIndexChanged"></asp:DropDownList>
        <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Value %>" /><asp:TextBox ID="txtValue" runat="server"></asp:TextBox>
        <asp:TextBox ID="txtDate" runat="server"></asp:TextBox>
        <asp:DropDownList ID="ddlValue" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlValue_SelectedIndexChanged"></asp:DropDownList>
        <asp:RadioButtonList ID="radlValue" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1" Selected="True" Text="<%$ Lang:是 %>"></asp:ListItem>
            <asp:ListItem Value="0" Text="<%$ Lang:否 %>"></asp:ListItem>
        </asp:RadioButtonList>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Menu_LogicExpression %>" /><asp:ListBox ID="lstExpression" runat="server"></asp:ListBox>
        <asp:Button ID="btnRemove" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnRemove_Click" />
        <asp:Button ID="btnAnd" runat="server" Text="<%$ Lang:MarketAnalysis_AND %>" OnClick="btnAnd_Click" />
        <asp:Button ID="btnOr" runat="server" Text="<%$ Lang:MarketAnalysis_OR %>" OnClick="btnOr_Click" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" OnClick="btnClose_Click" />
    </form>
</body>
</html>
