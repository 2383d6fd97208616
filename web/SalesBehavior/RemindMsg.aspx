<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_RemindMsg" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYGridView ID="gvActivity" runat="server" AutoGenerateColumns="False" Width="100%"
            OnRowDataBound="gvActivity_RowDataBound" OnRowCommand="gvActivity_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkActKey" runat="server" Text='<%# Eval("RmdRmindTitle") %>' CommandArgument='<%# Eval("RmdRelateKey") %>' />
                        <asp:HiddenField ID="hfReletaTypeCD" runat="server" Value='<%# Eval("RmdRelateTypCd") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RmdPlanTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnClear" runat="server" ImageUrl="~/images/delete.gif" CommandName="clear" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
    </form>
</body>
</html>
