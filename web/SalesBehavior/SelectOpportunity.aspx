<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SelectOpportunity" %>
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
        <asp:HiddenField ID="hfIsSearch" runat="server" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /><asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <ky:KYGridView ID="gvOpportunity" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvOpportunity_RowDataBound" OnSorting="gvOpportunity_Sorting" OnRowCommand="gvOpportunity_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="ckbSelect" runat="server" />
                        <asp:Label ID="key" runat="server" style="display:none" Text='<%# Eval("SRF_KEY") %>' />
                        <asp:Label ID="custkey" runat="server" style="display:none" Text='<%# Eval("SRF_CUST_KEY") %>' />
                        <asp:Label ID="phase" runat="server" style="display:none" Text='<%# Eval("SRF_PHASE") %>' />
                        <asp:Label ID="Lstatus" runat="server" style="display:none" Text='<%# Eval("SRF_STATUS") %>' />
                        <asp:Label ID="lblRel" runat="server" style="display:none" Text='<%# Eval("REL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="SRF_SUBJECT">
                    <ItemTemplate><asp:LinkButton ID="SubTitil" runat="server" Text='<%# Eval("SRF_SUBJECT") %>' CommandName="selectItem" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="custname" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="custname_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:BoundField DataField="SRF_CUST_INTENT" SortExpression="SRF_CUST_INTENT" />
                <asp:BoundField DataField="SRF_VALUE_AMT" SortExpression="SRF_VALUE_AMT" />
                <asp:BoundField DataField="SRF_PROB_PERCENT" SortExpression="SRF_PROB_PERCENT" />
                <asp:BoundField DataField="STATUS_desc" SortExpression="SRF_STATUS" />
                <asp:BoundField DataField="PHASE_desc" SortExpression="SRF_PHASE" />
                <asp:BoundField DataField="SRF_CREATE_DT" SortExpression="SRF_CREATE_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField>
                    <ItemTemplate><asp:Image ID="btnStep" runat="server" ImageUrl="~/images/search.gif" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pageOpp" runat="server" OnPageChanged="pageOpp_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
