<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustEmailsList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table><tr><td id="tdAction" runat="server">
            <ky:KYlabel ID="lblMainContact" runat="server" Lankey="COMMON_Markup_MainEMail"></ky:KYlabel>
            <asp:DropDownList ID="ddlEmails" runat="server"></asp:DropDownList>
            <ky:KYButton ID="btnConfirm" runat="server" Text="<%$ Lang:COMMON_Markup_SetAsMainEMail %>" />
        </td></tr></table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <ky:KYGridView ID="gvAddressList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvAddressList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:Label ID="lblKey" runat="server" Text='<%# Eval("CE_Key") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CE_CUST_KEY") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CE_EmailAddress") %>' OnClick="lbtnCustomerName_Click" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
