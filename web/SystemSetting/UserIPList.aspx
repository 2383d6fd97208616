<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_UserIPList" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnNew_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:GridView ID="gvIPList" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvIPList_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" OnClick="ibtnEdit_Click" AlternateText="<%$ Lang:COMMON_Button_Edit %>" />
                    <asp:Label ID="lblId" runat="server" Visible="false" Text='<%# Eval("IP_ID") %>' />
                    <asp:Label ID="lblUserId" runat="server" Visible="false" Text='<%# Eval("IP_USER_ID") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lbtnIPTypeName" runat="server" Text='<%# Eval("IP_TYPE_CD") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="IP_VAL_START" />
                <asp:BoundField DataField="IP_VAL_END" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
