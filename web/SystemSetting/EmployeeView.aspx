<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmployeeView" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td><asp:Label ID="lbEId" runat="server" /></td><td><asp:Label ID="lbEName" runat="server" /></td></tr>
        <tr><td><asp:DropDownList ID="ddlDept" runat="server" Visible="false" /><asp:Label ID="labDeparment" runat="server" /></td>
            <td><asp:DropDownList ID="ddlJobStetus" runat="server" Visible="false" /><asp:Label ID="labJobState" runat="server" /></td></tr>
        <tr><td><asp:DropDownList ID="ddlJob" runat="server" Visible="false" /><asp:Label ID="labJob" runat="server" /></td><td></td></tr>
        <tr><td><asp:Label ID="lbTel" runat="server" /></td><td><asp:Label ID="lbPhoneExt" runat="server" /> <asp:Label ID="lblOK" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbAddr" runat="server" /></td><td><asp:Label ID="lbDesc" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbUserId" runat="server" /></td><td><asp:Label ID="labUserRole" runat="server" /> <asp:Label ID="labState" runat="server" /></td></tr>
    </table>
    <input type="hidden" id="hidIsUser" runat="server" />
    <uc1:EditInfo ID="EditInfo1" runat="server" />
    </form>
</body>
</html>
