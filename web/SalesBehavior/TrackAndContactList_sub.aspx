<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_TrackAndContactList_sub" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" value="0" />
        <div>
            <ky:KYlabel ID="lblVisitor" runat="server" Lankey="SalesBehavior_lblVisitor" />
            <asp:TextBox ID="txtVisitor" runat="server" />
            <ky:KYlabel ID="lblVisitDate" runat="server" Lankey="SalesBehavior_lblVisitDate" />
            <ky:DatePicker ID="txtContactDate" runat="server" /> - <ky:DatePicker ID="contactendtime" runat="server" />
            <ky:KYlabel ID="lblSubject" runat="server" Lankey="SalesBehavior_VisitSubject" />
            <asp:TextBox ID="txtOpportunities" runat="server" />
            <ky:KYlabel ID="lblSalesman" runat="server" Lankey="SalesBehavior_lblSalesman" />
            <asp:TextBox ID="txtSalesman" runat="server" />
            <ky:KYButton ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
        </div>
        <ky:KYGridView ID="gvTrackAndContactList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvTrackAndContactList_RowDataBound" OnSorting="gvTrackAndContactList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'ckbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="ckbSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><ky:KYImageButton ID="Editbtn" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="Editbtn_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="key" runat="server" style="display:none" Text='<%# Eval("SL_KEY") %>' />
                        <asp:Label ID="Enablelabel" runat="server" style="display:none" Text='<%# Eval("Enable") %>' />
                        <asp:Label ID="lblRel" runat="server" style="display:none" Text='<%# Eval("REL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="SL_LEAD_TITLE">
                    <ItemTemplate><asp:LinkButton ID="TitleSubject" runat="server" Text='<%# Eval("SL_LEAD_TITLE") %>' OnClick="TitleSubject_Click" /></ItemTemplate>
                </asp:TemplateField>

                <asp:BoundField DataField="SL_VISIT_PERSON" SortExpression="SL_VISIT_PERSON" />
                <asp:BoundField DataField="SL_LEAD_DT" SortExpression="SL_LEAD_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="SL_LEAD_TYPE_CDText" SortExpression="SL_LEAD_TYPE_CD" />
                <asp:BoundField DataField="SL_NEXT_ACT_TYPText" SortExpression="SL_NEXT_ACT_TYP" />
                <asp:BoundField DataField="SL_NEXT_ACT_DT" SortExpression="SL_NEXT_ACT_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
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
