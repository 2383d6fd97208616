<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CommunicateGrid" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <ky:KYButton ID="btnCommunicate" runat="server" Text="<%$ Lang:COMMON_Button_More %>" OnClick="btnCommunicate_Click" />
        <ky:KYGridView ID="gvCommunicateInfo" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvCommunicateInfo_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnTitle" runat="server" Text='<%# Eval("CC_TITLE") %>' OnClick="lbtnTitle_Click" />
                        <asp:Label ID="lblCCKey" runat="server" Text='<%# Eval("CC_KEY") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CC_COMMU_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
            </Columns>
        </ky:KYGridView>
    </form>
</body>
</html>
