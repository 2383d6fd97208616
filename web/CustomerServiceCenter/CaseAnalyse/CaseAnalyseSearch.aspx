<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_CaseAnalyse_CaseAnalyseSearch" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CaseAnalysis %>" /></title>
</head>
<body>
    <form id="Form1" runat="server">
        <asp:Menu ID="menuType" runat="server" Orientation="Horizontal" OnMenuItemClick="Menu1_MenuItemClick">
            <Items>
                <asp:MenuItem Text="<%$ Lang:产品 %>" Value="0" />
                <asp:MenuItem Text="<%$ Lang:COMMON_Markup_PersonComplainedAbout %>" Value="1" />
                <asp:MenuItem Text="<%$ Lang:SMENUFUNC_MENUTEXT_3141 %>" Value="2" />
            </Items>
        </asp:Menu>
        <asp:MultiView ID="mvType" runat="server">
            <asp:View ID="viewPro" runat="server">
                <asp:Literal runat="server" Text="<%$ Lang:产品 %>" /> <asp:TextBox ID="txtProduct" runat="server" ReadOnly="true" />
                <asp:HiddenField ID="hfProductID" runat="server" />
                <asp:ImageButton ID="imgSelectProduct" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_PROD_SELECT %>" OnClick="imgSelectProduct_Click" />
                <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ComplaintContent %>" /> <asp:TextBox ID="txtContent" runat="server" />
                <asp:Button ID="btnClear" runat="server" Text="<%$ Lang:COMMON_Button_Empty %>" OnClick="btnClear_Click" />
            </asp:View>
            <asp:View ID="viewEmp" runat="server">
                <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_PersonComplainedAbout %>" /> <asp:TextBox ID="txtEmpName" runat="server" ReadOnly="true" />
                <asp:HiddenField ID="hfempID" runat="server" />
                <asp:ImageButton ID="imgSelectEmp" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelectEmp_Click" />
                <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ComplaintContent %>" /> <asp:TextBox ID="txtComContent" runat="server" />
                <asp:Button ID="btnCancelEMp" runat="server" Text="<%$ Lang:COMMON_Button_Empty %>" OnClick="btnCancelEMp_Click" />
            </asp:View>
            <asp:View ID="viewQue" runat="server">
                <asp:Literal runat="server" Text="<%$ Lang:CustomerService_RequestType %>" /> <asp:DropDownList ID="ddlType" runat="server" />
                <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ConsultationContent %>" /> <asp:TextBox ID="txtConContext" runat="server" />
            </asp:View>
        </asp:MultiView>
        <asp:Literal runat="server" Text="<%$ Lang:Report_CreatedDate %>" /> <asp:TextBox ID="txtBegDate" runat="server" /> - <asp:TextBox ID="txtEndDate" runat="server" />
        <asp:CompareValidator ID="valcDate" runat="server" ControlToValidate="txtEndDate" ControlToCompare="txtBegDate"
            Operator="GreaterThanEqual" Type="Date" Text="*" />
        <asp:Button ID="btnconSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnconSearch_Click" />
        <asp:Button ID="btnconClear" runat="server" Text="<%$ Lang:COMMON_Button_Empty %>" CausesValidation="false" OnClick="btnconClear_Click" />
        <asp:GridView ID="gvPro" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:BoundField DataField="objNo" HeaderText="<%$ Lang:CustomerService_No %>" />
                <asp:BoundField DataField="ObjName" HeaderText="<%$ Lang:CustomerResource_Name %>" />
                <asp:BoundField DataField="Content" HeaderText="<%$ Lang:COMMON_Markup_Content %>" />
                <asp:BoundField DataField="CreateDate" HeaderText="<%$ Lang:Report_CreatedDate %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" PageSize="10" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged" />
    </form>
</body>
</html>
