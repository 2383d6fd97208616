<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustListExport" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // The list page that opens this dialog (through ModalDialogFrame) passes its window; its condition, sort and view range fill the hidden fields.
        window.onload = function () {
            var opener = window.parent.dialogArguments;
            if (opener && opener.document) {
                var names = ['hfWhere', 'hfFdOrder', 'hfViewType'];
                for (var i = 0; i < names.length; i++) {
                    var src = opener.document.getElementById(names[i]);
                    if (src) document.getElementById(names[i]).value = src.value;
                }
            }
        };
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfFdOrder" runat="server" />
        <asp:HiddenField ID="hfViewType" runat="server" />
        <asp:HiddenField ID="hfWhere" runat="server" />
        <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" Width="100%">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("SW_ID") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SW_NAME" />
            </Columns>
        </asp:GridView>
        <ky:KYButton ID="btnConfirm" runat="server" Text="<%$ Lang:导出 %>" OnClick="btnConfirm_Click" />
    </form>
</body>
</html>
