<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ResourceAllocList" %>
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
        <asp:HiddenField ID="hiddisplay" runat="server" />
        <asp:HiddenField ID="hfIsSearch" runat="server" />
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <asp:TextBox ID="Txt_justly" runat="server" style="display:none"></asp:TextBox>
            <asp:Button ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <asp:Button ID="btnReAlloc_Up" runat="server" Text="<%$ Lang:COMMON_Markup_Assign %>" OnClick="btnReAlloc_Click" />
        <asp:GridView ID="gvResourceAlloc" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvResourceAlloc_RowDataBound" OnSorting="gvResourceAlloc_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chbSelect" runat="server" />
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CUST_KEY") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField></asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="lbtnCustName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CCM_NAME" SortExpression="CCM_NAME" />
                <asp:BoundField DataField="CUS_PHONE_NO" SortExpression="CUS_PHONE_NO" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnReAlloc" runat="server" Text="<%$ Lang:COMMON_Markup_Assign %>" OnClick="btnReAlloc_Click" />
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
