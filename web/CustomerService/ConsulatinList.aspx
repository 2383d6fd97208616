<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerService_ConsulatinList" %>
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
        <input id="hiddisplay" runat="server" type="hidden" />
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" value="0" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <div>
            <ky:KYButton ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvRequest" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvRequest_RowDataBound" OnSorting="gvRequest_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chbSelect" runat="server" />
                        <asp:Label ID="lblStatus" runat="server" style="display:none" Text='<%# Eval("ADV_STATUS") %>' />
                        <asp:Label ID="lblEscOwner" runat="server" style="display:none" Text='<%# Eval("ADV_CREATE_BY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="ADV_KEY">
                    <ItemTemplate><asp:LinkButton ID="lbtnReqNo" runat="server" Text='<%# Eval("ADV_KEY") %>' OnClick="lbtnReqNo_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ADV_CUST_NAME" SortExpression="ADV_CUST_NAME" />
                <asp:BoundField DataField="ADV_TYPE_NAME" SortExpression="ADV_TYPE_SORT" />
                <asp:BoundField DataField="ADV_DATE" SortExpression="ADV_DATE" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="ADV_PROD_NAME" SortExpression="ADV_PROD_NAME" />
                <asp:BoundField DataField="ADV_STATUS_NAME" SortExpression="ADV_STATUS_SORT" />
                <asp:BoundField DataField="ADV_CREATE_NAME" SortExpression="ADV_CREATE_NAME" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
            <ky:KYButton ID="btnExcel" runat="server" Text="<%$ Lang:导出 %>" OnClick="btnExcel_Click" />
        </div>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
