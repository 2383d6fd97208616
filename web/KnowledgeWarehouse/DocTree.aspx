<%@ Page Language="C#" AutoEventWireup="true" Inherits="KnowledgeWarehouse_DocTree" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function LoadFistRightFrame(src) { document.getElementById('docrightframe').src = src; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td valign="top">
                    <asp:TreeView ID="tvShareDoc" runat="server" OnTreeNodeExpanded="tvShareDoc_TreeNodeExpanded"></asp:TreeView>
                </td>
                <td valign="top">
                    <iframe id="docrightframe" name="docrightframe" width="600" height="500" frameborder="0"></iframe>
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
