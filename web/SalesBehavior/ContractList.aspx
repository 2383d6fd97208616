<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ContractList" %>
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
        <asp:HiddenField ID="hfLoad" runat="server" Value="0" />
        <asp:HiddenField ID="hfIsSearch" runat="server" />
        <input id="hiddisplay" runat="server" type="hidden" />
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" value="0" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /><asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <div>
            <ky:KYButton ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvContractList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvContractList_RowDataBound" OnSorting="gvContractList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                        <asp:Label ID="Custkey" runat="server" style="display:none" Text='<%# Eval("SC_CUST_KEY") %>' />
                        <asp:Label ID="lblRel" runat="server" style="display:none" Text='<%# Eval("REL") %>' />
                        <asp:Label ID="Contact_STATUS" runat="server" style="display:none" Text='<%# Eval("SC_STATUS") %>' />
                        <asp:Label ID="chanceStatus" runat="server" style="display:none" Text='<%# Eval("SRF_STATUS") %>' />
                        <asp:Label ID="Contract_AuditStatus" runat="server" style="display:none" Text='<%# Eval("SC_AUDIT_STATUS") %>' />
                        <asp:Label ID="lblOrderNo" runat="server" style="display:none" Text='<%# Eval("SC_ORDER_NO") %>' />
                        <asp:Image ID="imgRmk" runat="server" ImageUrl="~/images/warn.gif" Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="SC_NO">
                    <ItemTemplate><asp:LinkButton ID="Contract_KEYLink" runat="server" Text='<%# Eval("SC_NO") %>' OnClick="Contract_KEYLink_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SC_SUBJECT" SortExpression="SC_SUBJECT" />
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="Custinfo" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SC_SIGNED_DT" SortExpression="SC_SIGNED_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:BoundField DataField="SRF_SUBJECT" SortExpression="SRF_SUBJECT" />
                <asp:BoundField DataField="CDE_CODE_DESCR" SortExpression="SC_STATUS" />
                <asp:BoundField DataField="SC_TOTAL_AMT" SortExpression="SC_TOTAL_AMT" />
                <asp:BoundField DataField="PAID_AMT" SortExpression="PAID_AMT" />
                <asp:BoundField DataField="UNPAID_AMT" SortExpression="UNPAID_AMT" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pageItem" runat="server" OnPageChanged="pageItem_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
