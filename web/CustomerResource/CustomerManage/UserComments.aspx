<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_UserComments" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnNew" runat="server" OnClick="btnNew_Click" />
        <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" />
        <asp:GridView ID="gvComments" runat="server" AutoGenerateColumns="false" DataKeyNames="CCO_KEY" OnRowDataBound="gvComments_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CCO_CMNT_LINE" />
                <asp:BoundField DataField="CCO_CREATE_BY" />
                <asp:BoundField DataField="CCO_CREATE_DT" DataFormatString="{0:d}" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
