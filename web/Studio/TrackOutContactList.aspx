<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_TrackOutContactList" %>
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
        <input id="hfSortDirection" runat="server" type="hidden" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
            <ky:KYButton ID="Reset1" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" OnClientClick="this.form.reset();return false;" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <div>
            <ky:KYButton ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvTrackAndContactList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvTrackAndContactList_RowDataBound" OnSorting="gvTrackAndContactList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'ckbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="ckbSelect" runat="server" />
                        <asp:HiddenField ID="hfEmpRel" runat="server" Value='<%# Eval("EMP_REL") %>' />
                        <asp:HiddenField ID="hfCustRel" runat="server" Value='<%# Eval("CUST_REL") %>' />
                        <asp:Label ID="lblAuditStatus" runat="server" style="display:none" Text='<%# Eval("SLO_AUDIT_STATUS") %>' />
                        <asp:Label ID="lblStatus" runat="server" style="display:none" Text='<%# Eval("SLO_STATUS") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><ky:KYImageButton ID="Editbtn" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="Editbtn_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="key" runat="server" style="display:none" Text='<%# Eval("SLO_KEY") %>' />
                        <asp:LinkButton ID="custkey" runat="server" style="display:none" Text='<%# Eval("CUST_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SLO_LEAD_DT" SortExpression="SLO_LEAD_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField SortExpression="SLO_SUBJECT">
                    <ItemTemplate><asp:LinkButton ID="lbtnSubject" runat="server" Text='<%# Eval("SLO_SUBJECT") %>' OnClick="lbtnSubject_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="CustLink" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:BoundField DataField="SLO_STATUS_NAME" SortExpression="SLO_STATUS" />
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
