<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerService_SMSReceiverAdd" %>
<%@ Register Src="~/Usercontrols/GeneralSearchControl.ascx" TagName="GeneralSearchControl" TagPrefix="uc1" %>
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
        <asp:HiddenField ID="hfModuleID" runat="server" />
        <asp:HiddenField ID="hfShow" runat="server" />
        <asp:HiddenField ID="hfd_tips" runat="server" />
        <asp:HiddenField ID="hfd_tips_total" runat="server" />
        <asp:HiddenField ID="hfd_deleteTip" runat="server" />
        <asp:HiddenField ID="hfFileExist" runat="server" />
        <asp:HiddenField ID="hfDelete" runat="server" />
        <asp:HiddenField ID="hiddisplay" runat="server" />
        <asp:HiddenField ID="txt_Keeping_email" runat="server" />
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvCustList_RowDataBound" OnSorting="gvCustList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <input id="chkSelect" runat="server" type="checkbox" />
                        <asp:HiddenField ID="hfd_CustKey" runat="server" Value='<%# Eval("CUST_KEY") %>' />
                        <asp:HiddenField ID="hfd_ContactKey" runat="server" Value='<%# Eval("CCM_KEY") %>' />
                        <asp:HiddenField ID="hfd_Accept_type" runat="server" Value='<%# Eval("CCM_ACCEPT_SMS") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:Label ID="Label2" runat="server" Text='<%# Eval("CUS_NM_LINE") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CCM_NAME">
                    <ItemTemplate><asp:LinkButton ID="lbtnContactName" runat="server" Text='<%# Eval("CCM_NAME") %>' OnClick="lbtnContactName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CCM_MOBILE_PHONE">
                    <ItemTemplate><asp:Label ID="lblPhone" runat="server" Text='<%# Eval("CCM_MOBILE_PHONE") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><%# getState(Eval("CCM_ACCEPT_SMS").ToString()) %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pageCustomer" runat="server" OnPageChanged="pageCustomer_PageChanged"></cc1:AspNetPager>
        <div>
            <asp:Button ID="btnOK" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOK_Click" />
            <asp:Button ID="btnAll" runat="server" Text="<%$ Lang:COMMON_Markup_AddAll %>" OnClick="btnAll_Click" />
        </div>
    </form>
</body>
</html>
