<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerService_MoreRequstList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <ky:KYButton ID="btnNewRequest" runat="server" Text="<%$ Lang:COMMON_Markup_NewConsultation %>" OnClick="btnNewRequest_Click" />
            <ky:KYButton ID="btnNewComplaint" runat="server" Text="<%$ Lang:COMMON_Markup_NewComplaint %>" OnClick="btnNewComplaint_Click" />
            <ky:KYButton ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
        </div>
        <ky:KYGridView ID="gvRequest" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvRequest_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chbSelect" runat="server" />
                        <asp:Label ID="lblKey" runat="server" style="display:none" Text='<%# Eval("REQ_KEY") %>' />
                        <asp:Label ID="lblType" runat="server" style="display:none" Text='<%# Eval("REQ_TYPE") %>' />
                        <asp:Label ID="lblStatus" runat="server" style="display:none" Text='<%# Eval("REQ_STATUS") %>' />
                        <asp:Label ID="lblEscOwner" runat="server" style="display:none" Text='<%# Eval("REQ_OWNER") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnSubject" runat="server" Text='<%# Eval("REQ_SUBJECT") %>' OnClick="lbtnSubject_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="REQ_DATE" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField>
                    <ItemTemplate><%# GetMutillanguage(Eval("REQ_TYPE").ToString() == "1" ? "CustomerService_CustomerRequest" : "CustomerService_Complaint") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="REQ_STATUS_NAME" />
                <asp:BoundField DataField="REQ_OWNER_NAME" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
