<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustExport" %>
<%@ Register Src="~/Usercontrols/GeneralSearchControl.ascx" TagName="GeneralSearchControl" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<html>
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfModuleID" runat="server" />
        <asp:HiddenField ID="hfload" runat="server" />
        <input type="hidden" id="hiddisplay" runat="server" />
        <input type="hidden" id="hfSortField" runat="server" />
        <input type="hidden" id="hfSortDirection" runat="server" value="0" />
        <input type="hidden" id="hfFdOrder" runat="server" />
        <input type="hidden" id="hfViewType" runat="server" />
        <input type="hidden" id="hfWhere" runat="server" />
        <input type="hidden" id="hfWhere1" runat="server" />
        <input type="hidden" id="hdnEscOwner" runat="server" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="Reset1" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
            <ky:KYButton ID="btnExport_Up" runat="server" Text="<%$ Lang:导出 %>" OnClick="btnExport_Up_Click" />
        </div>
        <ky:KYGridView ID="gvCustList" runat="server" AutoGenerateColumns="False" AllowSorting="True"
            OnInit="gvCustList_Init" OnRowDataBound="gvCustList_RowDataBound" OnSorting="gvCustList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CUST_KEY") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" OnClick="ibtnEdit_Click" AlternateText="<%$ Lang:COMMON_Button_Edit %>" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' CommandArgument='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustomerName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pageCustomer" runat="server" OnPageChanged="pageCustomer_PageChanged"></cc1:AspNetPager>
        <ky:KYButton ID="btnExport" runat="server" Text="<%$ Lang:导出 %>" OnClick="btnExport_Click" />
    </form>
</body>
</html>
