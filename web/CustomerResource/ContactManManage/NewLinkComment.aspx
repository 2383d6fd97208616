<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ContactManManage_NewLinkComment" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /><asp:TextBox ID="txtUserId" runat="server" ReadOnly="true"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Report_CreatedDate %>" /><asp:TextBox ID="txtUserTime" runat="server" ReadOnly="true"></asp:TextBox></td>
            </tr>
            <tr>
                <td colspan="2"><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Content %>" /><asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine" Rows="8"></asp:TextBox></td>
            </tr>
        </table>
        <uc1:EditInfo ID="eiInfo" runat="server" />
        <asp:Button ID="btnSave" Text="<%$ Lang:COMMON_Button_Save %>" runat="server" OnClick="btnSave_Click" />
    </form>
</body>
</html>
