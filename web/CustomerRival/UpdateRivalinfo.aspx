<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerRival_UpdateRivalinfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function seletValue(value) {
            window.returnValue = value;
            window.close();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:GridView ID="gr_rival" runat="server" AutoGenerateColumns="true" AutoGenerateSelectButton="true" AllowPaging="true" OnSelectedIndexChanged="gr_rival_SelectedIndexChanged">
                <PagerSettings Visible="false" />
            </asp:GridView>
            <cc1:AspNetPager ID="pagerItem" runat="server" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged" />
            <asp:GridView ID="gr_rivallink" runat="server" AutoGenerateColumns="true" />
            <asp:GridView ID="gr_rivalprod" runat="server" AutoGenerateColumns="true" />
            <asp:GridView ID="gr_rivalploy" runat="server" AutoGenerateColumns="true" />
        </div>
    </form>
</body>
</html>
