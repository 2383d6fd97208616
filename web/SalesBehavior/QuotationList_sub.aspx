<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_QuotationList_sub" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfLoad" runat="server" Value="0" />
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" value="0" />
        <div>
            <ky:KYlabel ID="lblQuotationNo" runat="server" Lankey="SalesBehavior_QuotationNo" />
            <asp:TextBox ID="txtQuotationNo" runat="server" />
            <ky:KYlabel ID="lblQuotationDate" runat="server" Lankey="SalesBehavior_QuotationDate" />
            <asp:TextBox ID="txtStartDT" runat="server" /> - <asp:TextBox ID="txtEndDT" runat="server" />
            <ky:KYlabel ID="lblProductName" runat="server" Lankey="SalesBehavior_ProductName" />
            <asp:TextBox ID="txtPartNumber" runat="server" />
            <ky:KYlabel ID="lblSales" runat="server" Lankey="SalesBehavior_lblSalesman" />
            <asp:TextBox ID="txtSales" runat="server" />
            <ky:KYButton ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
        </div>
        <ky:KYGridView ID="gvQuotation" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvQuotation_RowDataBound" OnSorting="gvQuotation_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'ckbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="ckbSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                        <asp:HiddenField ID="hfCustKey" runat="server" Value='<%# Eval("QUOT_CUST_KEY") %>' />
                        <asp:HiddenField ID="hfRefStatus" runat="server" Value='<%# Eval("SRF_STATUS") %>' />
                        <asp:HiddenField ID="hfAudStatus" runat="server" Value='<%# Eval("QUOT_AUDIT_STATUS") %>' />
                        <asp:HiddenField ID="hfStatus" runat="server" Value='<%# Eval("QUOT_STATUS") %>' />
                        <asp:Label ID="lblRel" runat="server" style="display:none" Text='<%# Eval("REL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="QUOT_NO">
                    <ItemTemplate>
                        <asp:LinkButton ID="lkQuotNo" runat="server" Text='<%# Eval("QUOT_NO") %>' OnClick="lkQuotNo_Click" />
                        <asp:Image ID="imgRmk" runat="server" ImageUrl="~/images/warn.gif" Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="QUOT_DATE" SortExpression="QUOT_DATE" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:BoundField DataField="AUDIT_STATUS_DESC" SortExpression="QUOT_AUDIT_STATUS" HeaderText="<%$ Lang:FlowAudit_AuditCurrentStatus %>" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
