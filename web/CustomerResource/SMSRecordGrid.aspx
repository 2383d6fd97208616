<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_SMSRecordGrid" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvSMSList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvSMSList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnSMSContent" runat="server" Text='<%# Eval("SMS_CONTENT") %>'></asp:LinkButton>
                        <asp:HiddenField ID="hfSMSKey" runat="server" Value='<%# Eval("SMS_ID") %>' />
                        <asp:HiddenField ID="hfCcmKey" runat="server" Value='<%# Eval("SMS_CCM_KEY") %>' />
                        <asp:HiddenField ID="hfPhone" runat="server" Value='<%# Eval("SMS_TO") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField></asp:TemplateField>
                <asp:BoundField DataField="SMS_SENDER" />
                <asp:BoundField DataField="SMS_SEND_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="SMS_STATUS_NAME" />
            </Columns>
        </asp:GridView>
        <ky:KYButton ID="btnMore" runat="server" Text="<%$ Lang:COMMON_Button_More %>" />
    </form>
</body>
</html>
