<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ShowCustInfoByPhone" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <ky:KYlabel ID="lblCallNo1" runat="server" Lankey="CustomerResource_CallNo"></ky:KYlabel><asp:Label ID="lblCallNo" runat="server"></asp:Label>
            <ky:KYlabel ID="lblCallTime1" runat="server" Lankey="CustomerResource_CallTime"></ky:KYlabel><asp:Label ID="lblCallTime" runat="server"></asp:Label>
        </div>
        <ky:KYGridView ID="gvCustList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvCustList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>'></asp:LinkButton>
                        <asp:Label ID="lblCustKey" runat="server" style="display:none" Text='<%# Eval("CUST_KEY") %>' />
                        <asp:Label ID="lblCustName" runat="server" style="display:none" Text='<%# Eval("CUS_NM_LINE") %>' />
                        <asp:Label ID="lblRel" runat="server" style="display:none" Text='<%# Eval("REL") %>' />
                        <asp:HiddenField ID="hfCustKey" runat="server" Value='<%# Eval("CUST_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CUS_TYP_NM" />
                <asp:BoundField DataField="CUS_VALUE_CD" />
                <asp:BoundField DataField="CUS_STAT_NM" />
                <asp:BoundField DataField="ESC_OWNER" />
                <asp:BoundField DataField="CCM_NAME" />
                <asp:BoundField DataField="CUS_PHONE_NO" />
            </Columns>
        </ky:KYGridView>
        <ky:KYButton ID="btnNewCust" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNewCust_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" />
        <input id="hdnEscOwner" runat="server" type="hidden" />
    </form>
</body>
</html>
