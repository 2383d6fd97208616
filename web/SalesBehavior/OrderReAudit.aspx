<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_OrderReAudit" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYGridView ID="gvorder" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvorder_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'ckbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="ckbSelect" runat="server" />
                        <asp:Label ID="CF_CHECK_TYPE" runat="server" style="display:none" Text='<%# Eval("CF_CHECK_TYPE") %>' />
                        <asp:Label ID="CF_KEY" runat="server" style="display:none" Text='<%# Eval("CF_KEY") %>' />
                        <asp:Label ID="CustID" runat="server" style="display:none" Text='<%# Eval("SO_CUST_KEY") %>' />
                        <asp:Label ID="lblRel" runat="server" style="display:none" Text='<%# Eval("REL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="LinkOrderNo" runat="server" Text='<%# Eval("CF_RLATION_KEY") %>' OnClick="LinkOrderNo_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SO_ORDER_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="Cust" runat="server" Text='<%# Eval("SO_CUST_NAME") %>' OnClick="Cust_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SO_ORDER_STATUS_lankey" />
                <asp:BoundField DataField="CF_CHECK_TYPE" />
                <asp:BoundField DataField="CREATOR_NAME" />
                <asp:BoundField DataField="SUBMIT_NAME" />
            </Columns>
        </ky:KYGridView>
        <ky:KYlabel ID="KYlabel5" runat="server" Lankey="SalesBehavior_Remark" />
        <asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine" />
        <ky:KYlabel ID="KYlabel6" runat="server" />
        <ky:KYlabel ID="MessageInfo" runat="server" />
        <ky:KYButton ID="btnAccept" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" />
        <ky:KYButton ID="btnReject" runat="server" Text="<%$ Lang:COMMON_Markup_CancelApproval %>" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" />
    </form>
</body>
</html>
