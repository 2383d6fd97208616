<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_CustAlertInfo" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CustAlert %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_AwokeType %>" /><asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlType_SelectedIndexChanged" /><asp:Image ID="imgShow" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_AwokeIsOrNot %>" /><asp:RadioButtonList ID="rblAlertInd" runat="server" RepeatDirection="Horizontal" /></td></tr>
            <tr><td id="tdContent" runat="server"><asp:Literal runat="server" Text="<%$ Lang:DOCUMENT_FILEDESCR %>" /><asp:TextBox ID="txtExplain" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><uc1:EditInfo ID="eiInfo" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnOK" Text="<%$ Lang:COMMON_Button_OK %>" runat="server" OnClick="btnOK_Click" />
        <asp:Button ID="btnCancel" Text="<%$ Lang:COMMON_Button_Cancel %>" runat="server" />
    </form>
</body>
</html>
