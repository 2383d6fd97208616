<%@ Page Language="C#" AutoEventWireup="true" Inherits="KnowledgeWarehouse_ShareDocInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Src="~/Usercontrols/AttachFile.ascx" TagName="AttachFile" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:Label ID="lblMsg" runat="server" />
        <asp:TextBox ID="txtTitle" runat="server" />
        <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtTitle" Display="Dynamic" ErrorMessage="*" EnableClientScript="false" />
        <asp:DropDownList ID="ddlType" runat="server" />
        <asp:TextBox ID="txtKeyWords" runat="server" />
        <asp:CheckBox ID="chkShare" runat="server" />
        <asp:TextBox ID="txtDescr" runat="server" TextMode="MultiLine" />
        <asp:TextBox ID="txtSolution" runat="server" TextMode="MultiLine" />
        <asp:TextBox ID="txtAnalyse" runat="server" TextMode="MultiLine" />
        <uc1:AttachFile ID="AttachFile" runat="server" />
        <asp:HiddenField ID="hfOptype" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" UseSubmitBehavior="false" />
    </form>
</body>
</html>
