<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlowAudit_AuditRecord" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_AuditRecord %>" /></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYGridView ID="gvOrderhistoryList" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvOrderhistoryList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="FP_NM" />
                <asp:BoundField DataField="EMP_NAME" />
                <asp:BoundField DataField="AD_STAT_NM" />
                <asp:BoundField DataField="AD_REMARK" />
                <asp:TemplateField>
                    <ItemTemplate><asp:HiddenField ID="hfADKey" runat="server" Value='<%# Eval("AD_KEY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AD_AUDIT_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
            </Columns>
        </ky:KYGridView>
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
