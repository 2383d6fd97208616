<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerRelation_SearchContact" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Src="~/CustomerResource/Usercontrols/LinkManGridView.ascx" TagName="LinkManGridView" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ContactName %>" /><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ContactTel %>" /><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_2 %>" /><asp:DropDownList ID="drpDecisionLevel" runat="server"></asp:DropDownList></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Remark %>" /><asp:TextBox ID="txtRemark" runat="server"></asp:TextBox></td>
                <td><asp:Button ID="btnSearch" Text="<%$ Lang:COMMON_Button_Query %>" runat="server" OnClick="btnSearch_Click" /></td>
                <td><asp:Button ID="btnDelete" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDelete_Click" /></td>
            </tr>
        </table>
        <uc1:LinkManGridView ID="LinkManGridView1" runat="server" OnEdit_OnClick="Edit_Click" />
        <cc1:AspNetPager ID="anpLink" runat="server" PageSize="10" OnPageChanged="anpLink_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
