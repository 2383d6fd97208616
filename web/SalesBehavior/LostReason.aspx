<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_LostReason" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <ky:KYlabel ID="lblRemark" runat="server" Lankey="SalesBehavior_Remark" />
            <ky:KYlabel ID="Limitlen" runat="server" />
        </div>
        <asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" Rows="6" Width="95%" />
        <ky:KYlabel ID="lblMsg" runat="server" ForeColor="Red" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" />
        </div>
    </form>
</body>
</html>
