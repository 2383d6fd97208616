<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Orders_ViewOrder" %>
<%@ Register Src="~/MarketingManagement/Usercontrols/ViewCheckRecord.ascx" TagName="ViewCheckRecord" TagPrefix="uc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hdOrderno" runat="server" />
        <asp:TextBox ID="txtOrderNumber" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtEmployeeName" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtOrderDate" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtQuoteNumber" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtCustomerName" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtOrderStatus" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtSaleHap" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtAddress" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtState" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtCity" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtZip" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtPayMode" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtPayTerm" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Label ID="lblTotalMoney" runat="server"></asp:Label>
        <asp:GridView ID="gvOrderItem" runat="server" AutoGenerateColumns="false"><Columns>
<asp:BoundField DataField="ODIT_SEQ" HeaderText="ODIT_SEQ" />
<asp:BoundField DataField="ODIT_SKNO" HeaderText="ODIT_SKNO" />
<asp:BoundField DataField="ODIT_SKNAME" HeaderText="ODIT_SKNAME" />
<asp:BoundField DataField="ODIT_SPEC" HeaderText="ODIT_SPEC" />
<asp:BoundField DataField="ODIT_UNIT" HeaderText="ODIT_UNIT" />
<asp:BoundField DataField="ODIT_PRICE" HeaderText="ODIT_PRICE" />
<asp:BoundField DataField="ODIT_QTY" HeaderText="ODIT_QTY" />
<asp:BoundField DataField="ODIT_DIS" HeaderText="ODIT_DIS" />
<asp:BoundField DataField="FACT_PRICE" HeaderText="FACT_PRICE" />
<asp:BoundField DataField="TOTAL_MONEY" HeaderText="TOTAL_MONEY" />
</Columns></asp:GridView>
        <uc1:ViewCheckRecord ID="ViewCheckRecord1" runat="server" />
        <uc1:ViewCheckRecord ID="ViewCheckRecord2" runat="server" />
        <uc2:EditInfo ID="EditInfo" runat="server" />
        <asp:Button ID="btnComplete" runat="server" Text="Complete" OnClick="btnComplete_Click" />
    </form>
</body>
</html>
