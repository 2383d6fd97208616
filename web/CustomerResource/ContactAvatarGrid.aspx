<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ContactAvatarGrid" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <input id="hdnLoad" runat="server" type="hidden" />
        <ky:KYlabel ID="KYlabel40" runat="server" Lankey="Cust_Import_Col_CCM_NAME"></ky:KYlabel>
        <asp:Repeater ID="rptAvatar" runat="server" OnItemDataBound="rptAvatar_ItemDataBound">
            <ItemTemplate>
                <asp:ImageButton ID="imgAvatar" runat="server" ImageUrl='<%# Eval("CCM_Avatar_URL") %>' AlternateText="<%$ Lang:CustomerResource_ContactAvatar %>" OnClick="imgAvatar_Click" />
                <asp:LinkButton ID="lnkCCMName" runat="server" Text='<%# Eval("CCM_NAME") %>' CommandArgument='<%# Eval("CCM_KEY") %>' OnClick="lbtnName_Click" />
            </ItemTemplate>
        </asp:Repeater>
        <ky:KYlabel ID="lblEmpty" runat="server"></ky:KYlabel>
    </form>
</body>
</html>
