<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Orders_EditOrder" %>
<%@ Register Src="~/MarketingManagement/Usercontrols/ViewCheckRecord.ascx" TagName="ViewCheckRecord" TagPrefix="uc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hdOrderno" runat="server" />
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OrderNo %>" /><asp:TextBox ID="txtOrderNumber" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblSalesman %>" /><asp:TextBox ID="txtEmployeeName" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblorderdate %>" /><asp:TextBox ID="txtOrderDate" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_OrderStatus %>" /><asp:TextBox ID="txtOrderStatus" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /><asp:DropDownList ID="ddlCustomer" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustomer_SelectedIndexChanged"></asp:DropDownList>
        <asp:TextBox ID="txtCustomerKey" runat="server" style="display:none"></asp:TextBox>
        <asp:ImageButton ID="ibtnSearchCustomer" ImageUrl="~/Images/search.gif" runat="server" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" OnClick="ibtnSearchCustomer_Click" />
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuotationNo %>" /><asp:TextBox ID="txtQuoteNumber" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:ImageButton ID="ibtnSearchQuot" ImageUrl="~/Images/search.gif" runat="server" AlternateText="<%$ Lang:SEARCH_QUTO %>" OnClick="ibtnSearchQuot_Click" />
        <asp:Literal runat="server" Text="<%$ Lang:销售机会 %>" /><asp:TextBox ID="txtSaleHap" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Province %>" /><asp:TextBox ID="txtState" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_City %>" /><asp:TextBox ID="txtCity" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ZipCode %>" /><asp:TextBox ID="txtZip" runat="server"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_PayMethod %>" /><asp:DropDownList ID="drpPayMode" runat="server"></asp:DropDownList>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_PayCondition %>" /><asp:DropDownList ID="drpPayTerm" runat="server"></asp:DropDownList>
        <asp:Label ID="lbMsg" runat="server"></asp:Label>
        <asp:TextBox ID="txtChecker" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtEmployeeId" runat="server" style="display:none"></asp:TextBox>
        <asp:ImageButton ID="ibtnSearchChecker" ImageUrl="~/Images/search.gif" runat="server" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="ibtnSearchChecker_Click" />
        <asp:GridView ID="gvOrderItem" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvOrderItem_RowDataBound"><Columns>
<asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>"><ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>"><ItemTemplate><asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="ibtnEdit_Click" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="NUMBER" HeaderText="<%$ Lang:SalesBehavior_QuotSN %>" />
<asp:BoundField DataField="PRODUCTNUMBER" HeaderText="<%$ Lang:SalesBehavior_ProductNO %>" />
<asp:BoundField DataField="PRODUCTNAME" HeaderText="<%$ Lang:SalesBehavior_ProductName %>" />
<asp:BoundField DataField="PRODUCTSPEC" HeaderText="<%$ Lang:SystemSetting_ProductSize %>" />
<asp:BoundField DataField="PRODUCTUNIT" HeaderText="<%$ Lang:SalesBehavior_Unit %>" />
<asp:BoundField DataField="PRODUCTPRICE" HeaderText="<%$ Lang:SalesBehavior_UnitPrice %>" />
<asp:BoundField DataField="PRODUCTQTY" HeaderText="<%$ Lang:SalesBehavior_Qty %>" />
<asp:BoundField DataField="PRODUCTDIS" HeaderText="<%$ Lang:SalesBehavior_Discount %>" />
<asp:BoundField DataField="PRODUCTFACTPRICE" HeaderText="<%$ Lang:COMMON_Markup_ActualPrice %>" />
<asp:BoundField DataField="PRODUCTTOTAL" HeaderText="<%$ Lang:COMMON_Markup_Subtotal %>" />
</Columns></asp:GridView>
        <asp:Button ID="btnCreate" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnCreate_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnSubmission" runat="server" Text="<%$ Lang:COMMON_Button_SubmitAudit %>" OnClick="btnSubmission_Click" />
        <uc1:ViewCheckRecord ID="vcrCheck" runat="server" />
        <uc1:ViewCheckRecord ID="vcrAudi" runat="server" />
        <uc2:EditInfo ID="EditInfo" runat="server" />
    </form>
</body>
</html>
