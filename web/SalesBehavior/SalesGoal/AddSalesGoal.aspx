<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesGoal_AddSalesGoal" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title><%= pageTitle %></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblemployee %>" /></td><td><input id="txtTaskMan" type="text" runat="server" />
                    <asp:ImageButton ID="ibtnTaskManSel" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="ibtnTaskManSel_Click" />
                    <input id="hidEmployeeID" type="hidden" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_TaskType %>" /></td><td><asp:DropDownList ID="ddlSalesType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSalesType_SelectedIndexChanged" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_target %>" /></td><td><asp:TextBox ID="txtTotalCount" runat="server" /><big id="big" runat="server"></big>
                    <asp:CustomValidator ID="ValidaCustom" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_START_DATE %>" /></td><td><input id="iptEffDay" type="text" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Period %>" /></td><td><asp:DropDownList ID="ddlPeriodUnit" runat="server" /></td>
            </tr>
            <tr id="divTotalMoney" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_TargetAmount %>" /></td><td><asp:TextBox ID="txtTotalMoney" runat="server" />
                    <asp:RequiredFieldValidator ID="RegMoneyNULL" runat="server" ControlToValidate="txtTotalMoney" Text="*" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtTotalMoney" ValidationExpression="\d+(\.\d+)?" Text="*" /></td>
            </tr>
        </table>
        <uc1:EditInfo ID="EditInfo1" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" CausesValidation="false" OnClientClick="window.close(); return false;" />
        <asp:Label ID="lblMsg" runat="server" />
    </form>
</body>
</html>
