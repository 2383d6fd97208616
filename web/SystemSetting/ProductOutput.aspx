<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ProductOutput" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("SW_ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SW_NAME" />
            </Columns>
        </asp:GridView>
        <ky:KYButton ID="btnConfirm" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnConfirm_Click" />
        <asp:HiddenField ID="hfFdOrder" runat="server" />
        <asp:HiddenField ID="hfWhere" runat="server" />
        <script type="text/javascript">
            var opener = window.dialogArguments || (parent && parent.dialogArguments);
            if (opener && opener.document.getElementById("hfWhere")) {
                document.getElementById("hfWhere").value = opener.document.getElementById("hfWhere").value;
                document.getElementById("hfFdOrder").value = opener.document.getElementById("hfFdOrder").value;
            }
        </script>
    </form>
</body>
</html>
