<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CommunicationList" %>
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
        <asp:HiddenField ID="hfLoad" runat="server" />
        <asp:HiddenField ID="hfIsSearch" runat="server" />
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" />
        <input id="hiddisplay" runat="server" type="hidden" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" />
            <ky:KYButton ID="Reset1" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <div>
            <ky:KYButton ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvCommunicat" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvCommunicat_RowDataBound" OnSorting="gvCommunicat_Sorting">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfCCKey" runat="server" Value='<%# Eval("CC_KEY") %>' />
                        <asp:HiddenField ID="hfCustKey" runat="server" Value='<%# Eval("CC_CUST_KEY") %>' />
                        <asp:HiddenField ID="hfCreater" runat="server" Value='<%# Eval("CC_CREATE_BY") %>' />
                        <asp:Label ID="lblRel" runat="server" Text='<%# Eval("REL") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CC_TITLE">
                    <ItemTemplate><asp:LinkButton ID="lbtnTitle" runat="server" Text='<%# Eval("CC_TITLE") %>' OnClick="lbtnTitle_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="lkCust" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="lkCust_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CC_METHOD" SortExpression="CC_METHOD_SORT" />
                <asp:BoundField DataField="CC_FOLLOWUP" SortExpression="CC_FOLLOWUP" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:BoundField DataField="CC_COMMU_DT" SortExpression="CC_COMMU_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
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
