<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_OrderList" %>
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
        <input id="hfLoad" runat="server" type="hidden" />
        <input id="hiddisplay" runat="server" type="hidden" />
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" value="0" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /><asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
            <ky:KYButton ID="Reset1" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" OnClientClick="this.form.reset();return false;" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <div>
            <ky:KYButton ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvorder" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvorder_RowDataBound" OnSorting="gvorder_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'ckbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="ckbSelect" runat="server" />
                        <asp:Label ID="ORDERSTATUS" runat="server" style="display:none" Text='<%# Eval("SO_ORDER_STATUS") %>' />
                        <asp:Label ID="lblAuditStatus" runat="server" style="display:none" Text='<%# Eval("SO_AUDIT_STATUS") %>' />
                        <asp:Label ID="lblSRStatus" runat="server" style="display:none" Text='<%# Eval("SRF_STATUS") %>' />
                        <asp:Label ID="CustID" runat="server" style="display:none" Text='<%# Eval("SO_CUST_KEY") %>' />
                        <asp:Label ID="lblRel" runat="server" style="display:none" Text='<%# Eval("REL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><ky:KYImageButton ID="KYImageButton1" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="KYImageButton1_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="SO_ORDER_NO">
                    <ItemTemplate>
                        <asp:LinkButton ID="LinkOrderNo" runat="server" Text='<%# Eval("SO_ORDER_NO") %>' OnClick="LinkOrderNo_Click" />
                        <asp:Image ID="imgRmk" runat="server" ImageUrl="~/images/warn.gif" Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SO_ORDER_DT" SortExpression="SO_ORDER_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="Cust" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="Cust_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="OrderStatus_lanKey" SortExpression="SO_ORDER_STATUS" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="historylink" runat="server" Text="..." /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pageUser" runat="server" OnPageChanged="pageUser_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
