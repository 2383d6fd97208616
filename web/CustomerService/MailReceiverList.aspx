<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerService_MailReceiverList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <ky:KYButton ID="btnAdd" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAdd_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
            <ky:KYButton ID="btnDeleteAll" runat="server" Text="<%$ Lang:COMMON_Markup_DeleteAll %>" OnClick="btnDeleteAll_Click" />
        </div>
        <ky:KYGridView ID="gvReceiverList" runat="server" AutoGenerateColumns="False" Width="100%">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfd_CustKey" runat="server" Value='<%# Eval("CUST_KEY") %>' />
                        <asp:HiddenField ID="hfd_ContactKey" runat="server" Value='<%# Eval("CCM_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CUS_NM_LINE" />
                <asp:BoundField DataField="CCM_NAME" />
                <asp:BoundField DataField="ADDRESS" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pageCustomer" runat="server" OnPageChanged="pageCustomer_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
