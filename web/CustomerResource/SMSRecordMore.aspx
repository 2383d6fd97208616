<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_SMSRecordMore" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:GridView ID="gvSMSList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvSMSList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfSMSKey" runat="server" Value='<%# Eval("SMS_ID") %>' />
                        <asp:HiddenField ID="hfCcmKey" runat="server" Value='<%# Eval("SMS_CCM_KEY") %>' />
                        <asp:HiddenField ID="hfCustKey" runat="server" Value='<%# Eval("SMS_CUST_KEY") %>' />
                        <asp:HiddenField ID="hfPhone" runat="server" Value='<%# Eval("SMS_TO") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="sr.SMS_CONTENT">
                    <ItemTemplate><asp:LinkButton ID="lbtnSMSContent" runat="server" Text='<%# Eval("SMS_CONTENT") %>' OnClick="lbtnSMSContent_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="sr.SMS_TO"></asp:TemplateField>
                <asp:BoundField DataField="SMS_SENDER" SortExpression="emp.EMP_NAME" />
                <asp:BoundField DataField="SMS_SEND_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" SortExpression="sr.SMS_SEND_DT" />
                <asp:BoundField DataField="SMS_STATUS_NAME" SortExpression="sr.SMS_STATUS_CD" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
