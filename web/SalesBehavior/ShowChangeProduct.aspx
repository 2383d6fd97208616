<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ShowChangeProduct" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYGridView ID="gvShowChangeProduct" runat="server" AutoGenerateColumns="False" Width="100%">
            <Columns>
                <asp:TemplateField HeaderText="#">
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCP_ORDER_NO" />
                <asp:BoundField DataField="SCP_OLD_PROD_SERIAL" />
                <asp:BoundField DataField="SCP_NEW_PROD_SERIAL" />
                <asp:BoundField DataField="EMP_NAME" />
                <asp:BoundField DataField="SCP_CRATE_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
            </Columns>
        </ky:KYGridView>
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
