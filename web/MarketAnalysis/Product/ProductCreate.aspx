<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Product_ProductCreate" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_NewProductInformation %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ProductNO %>" /></td><td><asp:TextBox ID="txtProdCD" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ProductName %>" /></td><td><asp:TextBox ID="txtProdName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_ProductClass %>" /></td><td><asp:DropDownList ID="ddlProdClass" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_NetPrice %>" /></td><td><asp:TextBox ID="txtProdPrice" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_LowestPrice %>" /></td><td><asp:TextBox ID="txtMinPrice" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Unit %>" /></td><td><asp:DropDownList ID="ddlProdUM" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ProductSize %>" /></td><td><asp:TextBox ID="txtProdSpec" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_AuxiliaryUnit %>" /></td><td><asp:DropDownList ID="ddlProdAuxUM" runat="server"></asp:DropDownList>
                <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ConversionQty %>" /><asp:TextBox ID="txtAuxQty" runat="server"></asp:TextBox>
                <asp:RegularExpressionValidator ID="revProdAuxQty" runat="server" ControlToValidate="txtAuxQty" ValidationExpression="\d+(\.\d+)?" EnableClientScript="false"></asp:RegularExpressionValidator></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Discontinue %>" /></td><td><asp:CheckBox ID="chkSaleStatus" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Description %>" /></td><td><asp:TextBox ID="txtProdLongDesc" runat="server" TextMode="MultiLine"></asp:TextBox>
                <asp:Label ID="lblProdLongDesc" runat="server" Visible="false"></asp:Label></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Remark %>" /></td><td id="tdDefault" runat="server"><asp:TextBox ID="txtProdDefault" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Picture %>" /></td><td><img id="imgProd" runat="server" alt="" />
                <input id="flUpload" runat="server" type="file" />
                <asp:RegularExpressionValidator ID="revProdPictureFile" runat="server" ControlToValidate="flUpload" ValidationExpression=".*\.(jpg|JPG|gif|GIF|png|PNG|bmp|BMP)" EnableClientScript="false"></asp:RegularExpressionValidator></td></tr>
        </table>
        <uc1:EditInfo ID="EdInfo" runat="server" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnAdd_Click" />
        <input id="btnCancel" runat="server" type="button" value="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
