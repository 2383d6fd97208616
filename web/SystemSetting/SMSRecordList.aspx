<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SMSRecordList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SendDateTime %>" /></td><td><asp:TextBox ID="txtStartDT" runat="server"></asp:TextBox> - <asp:TextBox ID="txtEndDT" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_SMSRecipient %>" /></td><td><asp:TextBox ID="txtNumber" runat="server"></asp:TextBox></td>
                <td id="tdlblSender" runat="server"><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Sender %>" /></td>
                <td id="tdtxtSender" runat="server"><asp:TextBox ID="txtSender" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Status %>" /></td><td><asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList></td>
                <td><asp:Button ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" /></td>
            </tr>
        </table>
        <asp:Button ID="btnDeleteLog" runat="server" Text="<%$ Lang:COMMON_Button_DeleteLog %>" OnClick="btnDeleteLog_Click" />
        <asp:GridView ID="gvSMSList" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="gvSMSList_Sorting" OnRowDataBound="gvSMSList_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="lblSMSID" runat="server" Text='<%# Eval("SMS_ID") %>' style="display:none" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField SortExpression="SMS_CONTENT"><ItemTemplate><asp:LinkButton ID="lbtnContent" runat="server" Text='<%# Eval("SMS_CONTENT") %>'></asp:LinkButton></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="SMS_TO" SortExpression="SMS_TO" />
                <asp:BoundField DataField="SMS_SENDER" SortExpression="SMS_SENDER" />
                <asp:BoundField DataField="SMS_SEND_DT" SortExpression="SMS_SEND_DT" />
                <asp:BoundField DataField="SMS_STATUS_NAME" SortExpression="SMS_STATUS_CD" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pageLog" runat="server" OnPageChanged="pageLog_PageChanged"></cc1:AspNetPager>
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
    </form>
</body>
</html>
