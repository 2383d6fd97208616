<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_SelectCCM" %>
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
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
        <asp:HiddenField ID="hfIsSearch" runat="server" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <asp:Button ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <asp:GridView ID="gvLink" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnInit="gvLink_Init" OnRowDataBound="gvLink_RowDataBound" OnSorting="gvLink_Sorting">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chbSelect" runat="server" />
                        <asp:HiddenField ID="hdnKey" runat="server" Value='<%# Eval("CCM_KEY") %>' />
                        <asp:HiddenField ID="hdnCustKey" runat="server" Value='<%# Eval("CCM_CUST_KEY") %>' />
                        <asp:HiddenField ID="hdnIsMaster" runat="server" Value='<%# Eval("CCM_CHIEFLY_FG") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="lbtnCustName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CCM_NAME">
                    <ItemTemplate><asp:LinkButton ID="lbtnName" runat="server" Text='<%# Eval("CCM_NAME") %>' CommandName="select" CommandArgument='<%# Eval("CCM_KEY") %>'></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
