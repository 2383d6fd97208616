<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlowAudit_ViewAudit" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_ViewFlow %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYlabel ID="KYlabel1" runat="server" Lankey="FlowAudit_FlowName"></ky:KYlabel> <asp:Label ID="lblFlowName" runat="server"></asp:Label>
        <ky:KYGridView ID="gvPhase" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvPhase_RowDataBound">
            <Columns>
                <asp:BoundField DataField="FP_NM" />
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_Approver %>"></asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <asp:Button ID="btnClose" runat="server" />
    </form>
</body>
</html>
