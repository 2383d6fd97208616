<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_CustMerger" %>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:KHHB %>" /></title>
    <script type="text/javascript">
        function closewindow(msg) { alert(msg); window.close(); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal ID="litCustData" runat="server" />
        <br />
        <asp:Button ID="btnMerger" runat="server" Text="<%$ Lang:COMMON_Markup_Merge %>" OnClick="btnMerger_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" UseSubmitBehavior="false" />
    </form>
</body>
</html>
