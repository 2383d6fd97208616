<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_AppointmentList_sub" %>
<%@ Register Src="~/Usercontrols/GeneralSearchControl.ascx" TagName="GeneralSearchControl" TagPrefix="uc1" %>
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
        <asp:HiddenField ID="hfLoad" runat="server" Value="0" />
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" value="0" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblContacts" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:TextBox ID="txtContacts" runat="server" /></td>
                <td><ky:KYlabel ID="lblContactTel" runat="server" Lankey="SalesBehavior_Tel" /></td>
                <td><asp:TextBox ID="txtContactTel" runat="server" /></td>
                <td><ky:KYlabel ID="lblContacttype" runat="server" Lankey="SalesBehavior_Visittype" /></td>
                <td><asp:DropDownList ID="Contacttype" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTime" runat="server" Lankey="SalesBehavior_PlannedTime" /></td>
                <td><ky:DatePicker ID="txtTimeStart" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RangeTo %>" /><ky:DatePicker ID="txtTimeEnd" runat="server" /></td>
                <td><ky:KYlabel ID="lblSales" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td><asp:TextBox ID="txtSales" runat="server" /></td>
                <td><ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" /></td>
            </tr>
        </table>
        <ky:KYGridView ID="gvAppointMentList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvAppointMentList_RowDataBound" OnSorting="gvAppointMentList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                        <asp:Label ID="Lkey" runat="server" style="display:none" Text='<%# Eval("SA_KEY") %>' />
                        <asp:Label ID="chancestatus" runat="server" style="display:none" Text='<%# Eval("SRF_STATUS") %>' />
                        <asp:Label ID="lblRel" runat="server" style="display:none" Text='<%# Eval("REL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="SA_CONTACT_TITLE">
                    <ItemTemplate><asp:LinkButton ID="lbtnSubject" runat="server" Text='<%# Eval("SA_CONTACT_TITLE") %>' OnClick="lbtnSubject_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CCM_NAME" SortExpression="CCM_NAME" />
                <asp:BoundField DataField="CCM_TEL" SortExpression="CCM_TEL" />
                <asp:BoundField DataField="SA_CONTACT_DT" SortExpression="SA_CONTACT_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="CDE_CODE_DESCR" SortExpression="CDE_CODE_DESCR" />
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
