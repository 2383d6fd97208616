<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_EmailRecord" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SendDateTime %>" /></td><td><asp:TextBox ID="txtStartDT" runat="server"></asp:TextBox> - <asp:TextBox ID="txtEndDT" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Emailtitle %>" /></td><td><asp:TextBox ID="txtSubject" runat="server"></asp:TextBox></td>
                <td id="tdlblSender" runat="server"><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Sender %>" /></td>
                <td id="tdtxtSender" runat="server"><asp:TextBox ID="txtSender" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Status %>" /></td><td><asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList></td>
                <td><asp:Button ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" /></td>
            </tr>
        </table>
        <asp:Button ID="btnDeleteLog" runat="server" Text="<%$ Lang:COMMON_Button_DeleteLog %>" OnClick="btnDeleteLog_Click" />
        <asp:GridView ID="gvMailList" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="gvMailList_Sorting" OnRowDataBound="gvMailList_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="lblmailID" runat="server" Text='<%# Eval("MAIL_ID") %>' style="display:none" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField SortExpression="MAIL_SUBJECT"><ItemTemplate><asp:LinkButton ID="lbtnSubject" runat="server" Text='<%# Eval("MAIL_SUBJECT") %>'></asp:LinkButton></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="MAIL_TO" SortExpression="MAIL_TO" />
                <asp:BoundField DataField="MAIL_SENDER" SortExpression="MAIL_SENDER" />
                <asp:BoundField DataField="MAIL_DT" SortExpression="MAIL_DT" />
                <asp:BoundField DataField="MAIL_STATUS_NAME" SortExpression="MAIL_STATUS_CD" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pageLog" runat="server" OnPageChanged="pageLog_PageChanged"></cc1:AspNetPager>
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
    </form>
</body>
</html>
