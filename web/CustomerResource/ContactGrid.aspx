<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ContactGrid" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <ky:KYButton ID="btnContact" runat="server" Text="<%$ Lang:COMMON_Button_More %>" OnClick="btnContact_Click" />
        <ky:KYGridView ID="gvContactList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvContactList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblKey" runat="server" Text='<%# Eval("CCM_KEY") %>' style="display:none"></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnName" runat="server" Text='<%# Eval("CCM_NAME") %>' OnClick="lbtnName_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CCM_SEX_NAME" />
                <asp:BoundField DataField="CCM_LEVEL_NAME" />
                <asp:BoundField DataField="CCM_POST" />
                <asp:BoundField DataField="CCM_TEL" />
                <asp:BoundField DataField="CCM_EMAIL" />
            </Columns>
        </ky:KYGridView>
    </form>
</body>
</html>
