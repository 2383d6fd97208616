<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ServiceGrid" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <ky:KYButton ID="btnNewRequest" runat="server" Text="<%$ Lang:COMMON_Markup_NewConsultation %>" OnClick="btnNewRequest_Click" />
            <ky:KYButton ID="btnNewComplaint" runat="server" Text="<%$ Lang:COMMON_Markup_NewComplaint %>" OnClick="btnNewComplaint_Click" />
            <ky:KYButton ID="btnRequest" runat="server" Text="<%$ Lang:COMMON_Button_More %>" OnClick="btnRequest_Click" />
        </div>
        <asp:GridView ID="gvServiceInfo" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvServiceInfo_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnSubject" runat="server" Text='<%# Eval("REQ_SUBJECT") %>' OnClick="lbtnSubject_Click" />
                        <asp:Label ID="lblKey" runat="server" style="display:none" Text='<%# Eval("REQ_KEY") %>' />
                        <asp:Label ID="lblType" runat="server" style="display:none" Text='<%# Eval("REQ_TYPE") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="REQ_DATE" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField>
                    <ItemTemplate><%# GetMutillanguage(Eval("REQ_TYPE").ToString() == "1" ? "CustomerService_CustomerRequest" : "CustomerService_Complaint") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="REQ_STATUS_NAME" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
