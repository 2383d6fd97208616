<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustSearchList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hdfOrderType" runat="server" Value="0" />
        <asp:HiddenField ID="hdfOrderFiled" runat="server" />
        <asp:HiddenField ID="hfNeedConditionMsg" runat="server" />
        <asp:HiddenField ID="hfCustNameMsg" runat="server" />
        <asp:HiddenField ID="hfPhoneMsg" runat="server" />
        <asp:HiddenField ID="hfContactMsg" runat="server" />
        <div>
            <ky:KYlabel ID="lblCustName" runat="server" Lankey="CustomerService_CustName"></ky:KYlabel> <asp:TextBox ID="txtCustName" runat="server"></asp:TextBox>
            <ky:KYlabel ID="lblPhone" runat="server" Lankey="电话"></ky:KYlabel> <asp:TextBox ID="txtContactNum" runat="server"></asp:TextBox>
            <ky:KYlabel ID="lblContactMan" runat="server" Lankey="Cust_Import_Col_CCM_NAME"></ky:KYlabel> <asp:TextBox ID="txtConactMan" runat="server"></asp:TextBox>
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="Reset1" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" UseSubmitBehavior="false" OnClientClick="this.form.reset();return false;" />
        </div>
        <asp:Label ID="lblError" runat="server"></asp:Label>
        <ky:KYGridView ID="gvCustList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%" OnSorting="gvCustList_Sorting">
            <Columns>
                <asp:BoundField DataField="CUS_NM_LINE" SortExpression="CUS_NM_LINE" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pageCustomer" runat="server" OnPageChanged="pageCustomer_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
