<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Orders_AudiOrder" %>
<%@ Register Src="~/MarketingManagement/Usercontrols/ViewCheckRecord.ascx" TagName="ViewCheckRecord" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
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
        <uc1:ViewCheckRecord ID="vcrCheck" runat="server" />
        <uc1:ViewCheckRecord ID="vcrAudi" runat="server" />
        <fieldset id="Fieldset1" runat="server">
        <table><tr id="trCheck" runat="server"><td>
        <asp:TextBox ID="txtCheckName" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtCheckContent" runat="server" ReadOnly="true"></asp:TextBox>
        </td></tr>
        <tr id="trdate" runat="server"><td>
        <asp:TextBox ID="txtCheckDate" runat="server" ReadOnly="true"></asp:TextBox>
        </td></tr></table></fieldset>
        <asp:RadioButtonList ID="rbtnlAudiFlag" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="6" Selected="True">6</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem></asp:RadioButtonList>
        <asp:TextBox ID="txtAudiContent" runat="server" TextMode="MultiLine"></asp:TextBox>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    </form>
</body>
</html>
