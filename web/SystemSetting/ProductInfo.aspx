<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ProductInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <div id="topEditDiv" runat="server"><ky:KYHyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>" /></div>
        <ky:KYlabel ID="lblProductInfo" runat="server" Lankey="产品资料" />
        <table>
            <tr><td><ky:KYlabel ID="lblProductNumber" runat="server" Lankey="SalesBehavior_ProductNO" /></td>
                <td><asp:TextBox ID="txtProductNumber" runat="server" />
                    <ky:KYRegularExpressionValidator ID="RegularEx1" runat="server" ControlToValidate="txtProductNumber" ValidationExpression="[^']*" ErrorMessage="*" />
                    <ky:KYCustomValidator ID="CValid1" runat="server" ControlToValidate="txtProductNumber" ErrorMessage="*" /></td>
                <td rowspan="3"><img id="imgProd" runat="server" alt="" /><ky:KYlabel ID="KYlabel7" runat="server" Lankey="COMMON_Markup_Picture" /><input id="flUpload" runat="server" type="file" /></td></tr>
            <tr><td><ky:KYlabel ID="lblProductName" runat="server" Lankey="SalesBehavior_ProductName" /></td>
                <td><asp:TextBox ID="txtProductName" runat="server" /><ky:KYRequiredFieldValidator ID="rfvProName" runat="server" ControlToValidate="txtProductName" ErrorMessage="*" /></td></tr>
            <tr><td><ky:KYlabel ID="Category" runat="server" Lankey="COMMON_LABEL_ProductClass" /></td><td><asp:DropDownList ID="ddlCategory" runat="server" /></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel2" runat="server" Lankey="SystemSetting_ProductSize" /></td><td><asp:TextBox ID="txtProductSpec" runat="server" /></td></tr>
            <tr><td><ky:KYlabel ID="lblUnitPrice" runat="server" Lankey="SalesBehavior_NetPrice" /></td><td><st:NumberBox ID="txtUnitPrice" runat="server" /></td></tr>
            <tr><td><ky:KYlabel ID="lblPkg" runat="server" Lankey="SalesBehavior_Unit" /></td><td><asp:DropDownList ID="ddlPkg" runat="server" /></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="COMMON_Markup_LowestPrice" /></td><td><st:NumberBox ID="txtLowestPrice" runat="server" /></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel4" runat="server" Lankey="COMMON_Markup_LastSaleDate" /></td><td><asp:TextBox ID="txtLastSalesDate" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel8" runat="server" Lankey="SystemSetting_ProductType" /></td><td><asp:DropDownList ID="ddlProType" runat="server" /></td></tr>
            <tr id="trExpiry" runat="server"><td><ky:KYlabel ID="KYlabel10" runat="server" Lankey="COMMON_Markup_ServicePeriod" /></td>
                <td><asp:TextBox ID="txtExpiry" runat="server" /><ky:KYRegularExpressionValidator ID="rgePro" runat="server" ControlToValidate="txtExpiry" ValidationExpression="\d*" ErrorMessage="*" />
                    <asp:DropDownList ID="ddlExpiryType" runat="server" /></td></tr>
            <tr><td><ky:KYlabel ID="lblDescription" runat="server" Lankey="SalesBehavior_Description" /><ky:KYlabel ID="KYlabel5" runat="server" /></td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="FlowAudit_FlowRemark" /><ky:KYlabel ID="KYlabel6" runat="server" /></td><td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td></td><td><ky:KYCheckBox ID="chbIsStop" runat="server" Text="<%$ Lang:COMMON_Markup_Discontinue %>" /></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" />
        <asp:HiddenField ID="hfOptype" runat="server" />
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
