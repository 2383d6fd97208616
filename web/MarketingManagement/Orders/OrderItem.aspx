<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Orders_OrderItem" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // 数量或折扣改变时：hfDis 为折扣 (空为 100)，实价 = 单价 × hfDis / 100，小计 = 实价 × 数量
        function CountTotal() {
            var dis = document.getElementById('txtProductDIS').value;
            document.getElementById('hfDis').value = dis == "" ? "100" : dis;
            var factPrice = (document.getElementById('txtProductPrice').value * document.getElementById('hfDis').value / 100).toFixed(2);
            document.getElementById('txtProductFactPrice').value = factPrice;
            document.getElementById('txtProductTotal').value = (factPrice * document.getElementById('txtProductQTY').value).toFixed(2);
        }
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ProductNO %>" /><asp:TextBox ID="txtProductNumber" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ProductName %>" /><asp:TextBox ID="txtProductName" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchProduct" ImageUrl="~/Images/search.gif" runat="server" AlternateText="<%$ Lang:COMMON_Button_FindProduct %>" OnClick="imgbtnSearchProduct_Click" CausesValidation="false" />
        <asp:RequiredFieldValidator ID="rfvProdName" runat="server" ControlToValidate="txtProductName" Text="*"></asp:RequiredFieldValidator>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UnitPrice %>" /><asp:TextBox ID="txtProductPrice" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ProductSize %>" /><asp:TextBox ID="txtProductSpec" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Unit %>" /><asp:TextBox ID="txtProductUnit" runat="server" ReadOnly="true"></asp:TextBox>
        <asp:TextBox ID="txtProductUnitFlag" runat="server" Visible="false"></asp:TextBox>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Qty %>" /><asp:TextBox ID="txtProductQTY" runat="server" onchange="CountTotal();"></asp:TextBox>
        <asp:RequiredFieldValidator ID="rfvQUIT_QTY" runat="server" ControlToValidate="txtProductQTY" Text="*"></asp:RequiredFieldValidator>
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtProductQTY" ValidationExpression="^\d+(\.\d+)?$" Text="*"></asp:RegularExpressionValidator>
        <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtProductQTY" Operator="GreaterThan" ValueToCompare="0" Type="Double" Text="*"></asp:CompareValidator>
        <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Discount %>" /><asp:TextBox ID="txtProductDIS" runat="server" onchange="CountTotal();"></asp:TextBox>
        <asp:HiddenField ID="hfDis" runat="server" />
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ActualPrice %>" /><input id="txtProductFactPrice" runat="server" type="text" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtProductDIS" ValidationExpression="^\d+(\.\d+)?$" Text="*"></asp:RegularExpressionValidator>
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtProductDIS" Operator="LessThanEqual" ValueToCompare="100" Type="Double" Text="*"></asp:CompareValidator>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtProductQTY" Text="*"></asp:RequiredFieldValidator>
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Subtotal %>" /><input id="txtProductTotal" runat="server" type="text" />
        <asp:Button ID="btnCreate" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnCreate_Click" />
    </form>
</body>
</html>
