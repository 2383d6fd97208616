<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_MoreCustEmailList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvCommunicat" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvCommunicat_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfEmailKey" runat="server" Value='<%# Eval("Email_Key") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkSubject" runat="server" Text='<%# Eval("Email_Subject") %>' OnClick="btnNew_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Email_from" />
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblToEmails" runat="server"></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmailEmpName" />
                <asp:BoundField DataField="Email_Create_DT" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDeleteLog_Click" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
