<%@ Page Language="C#" AutoEventWireup="true" Inherits="ImportItem" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // 撤消一批导入：请 AutoCompleteAsyn 撤消 (undoimport)，告知结果后重新载入
        function undo(id) {
            if (!confirm("<%= deleteTipText %>")) return;
            var xhr = new XMLHttpRequest();
            xhr.open("GET", "../AutoCompleteAsyn.aspx?type=undoimport&words=" + encodeURIComponent(id), false);
            xhr.send(null);
            alert(xhr.status == 200 && xhr.responseText == "True" ? "<%= UndoSuccess %>" : "<%= UndoFailed %>");
            location.reload();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYButton ID="KYBtnExport" runat="server" Text="<%$ Lang:导入 %>" OnClientClick="location.href='ImportConfig.aspx?ModuleName=CUST';return false;" />
        <asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvCustList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="IMN_ATTA_ORIG_NAME" />
                <asp:BoundField DataField="IMN_TOTAL_COUNT" />
                <asp:BoundField DataField="IMN_SUCCESS_COUNT" />
                <asp:TemplateField>
                    <ItemTemplate><asp:HyperLink ID="hyLog" runat="server" Text='<%# Eval("IMN_FAIL_COUNT") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="LblSTATUS" runat="server" />
                        <asp:HiddenField ID="hiddenIMN_STATUS" runat="server" Value='<%# Eval("IMN_STATUS") %>' />
                        <asp:HiddenField ID="hiddenIMN_MAINID" runat="server" Value='<%# Eval("IMN_MAINID") %>' />
                        <asp:HiddenField ID="hiddenOrgiName" runat="server" Value='<%# Eval("IMN_ATTA_ORIG_NAME") %>' />
                        <asp:HiddenField ID="hiddenIMN_SUCCESS_COUNT" runat="server" Value='<%# Eval("IMN_SUCCESS_COUNT") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="IMR_CREATE_DT" />
                <asp:BoundField DataField="EMP_NAME" />
                <asp:TemplateField>
                    <ItemTemplate><asp:HyperLink ID="hyUndo" runat="server" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pageImportMain" runat="server" OnPageChanged="pageUser_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
