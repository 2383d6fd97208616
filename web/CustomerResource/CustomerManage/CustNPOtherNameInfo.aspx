<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_CustNPOtherNameInfo" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CustOtherName %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Type %>" /><asp:DropDownList ID="ddlNameType" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /><asp:TextBox ID="txtName" runat="server" /></td></tr>
            <tr><td><uc1:EditInfo ID="eiCustName" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnOK" Text="<%$ Lang:COMMON_Button_OK %>" runat="server" OnClick="btnOK_Click" />
        <asp:Button ID="btnCancel" Text="<%$ Lang:COMMON_Button_Cancel %>" runat="server" />
    </form>
</body>
</html>
