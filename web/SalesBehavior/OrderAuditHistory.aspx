<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_OrderAuditHistory" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYGridView ID="gvOrderhistoryList" runat="server" AutoGenerateColumns="False" Width="100%">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EMP_NAME" />
                <asp:BoundField DataField="TYPE" />
                <asp:BoundField DataField="STATUS" />
                <asp:BoundField DataField="CF_CHECK_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="CF_CHECK_TEXT" />
            </Columns>
        </ky:KYGridView>
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
