<%@ Page Language="C#" AutoEventWireup="true" Inherits="ImportTip" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div><ky:KYlabel ID="kyLblTip" runat="server" /></div>
        <ky:KYButton ID="KYBtnContinue" runat="server" Text="<%$ Lang:COMMON_Markup_ContinueImport %>" OnClick="KYBtnContinue_Click" />
        <a href="ImportItem.aspx"><%= GetMutillanguage("SystemSetting_CustImport") %></a>
    </form>
</body>
</html>
