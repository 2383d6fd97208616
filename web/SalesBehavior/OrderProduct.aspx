<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_OrderProduct" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../js/jquery-3.7.1.min.js"></script>
    <script type="text/javascript">
        // 序列号 (txtSerial 的 onchange)：问 AutoCompleteAsyn 该序列号是否已用于本订单的其他产品或其他订单，已用则显示提示 EmailTipImg
        function CheckSerialUnique() {
            var serial = jQuery.trim(jQuery("#txtSerial").val());
            if (serial == "") { jQuery("#EmailTipImg").hide(); return; }
            jQuery.get("../AutoCompleteAsyn.aspx", { type: "checkserialunique", words: serial, condition: jQuery("#hfRowID").val() }, function (data) {
                jQuery("#EmailTipImg").css("display", eval(data).value == "YES" ? "block" : "none");
            }, "text");
        }
        // 服务起始日期改变时，按产品的期限 (hdExpiry，单位 hdExpiryUnit：1 天、2 月、3 年) 由 AutoCompleteAsyn 算出结束日期
        function GetProductExpiry(flag) {
            var words = jQuery("#StartDate").val() + "," + jQuery("#hdExpiry").val() + "," + jQuery("#hdExpiryUnit").val();
            jQuery.get("../AutoCompleteAsyn.aspx", { type: "getenddate", words: words }, function (data) {
                if (data) jQuery("#EndDate").val(eval("(" + data + ")").eDate);
            }, "text");
        }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="R_SealOff" runat="server" />
        <asp:HiddenField ID="hfDisType" runat="server" />
        <asp:HiddenField ID="hfCurrencyPrecision" runat="server" />
        <asp:HiddenField ID="hfRowID" runat="server" />
        <asp:HiddenField ID="hdProductType" runat="server" />
        <asp:HiddenField ID="hdExpiry" runat="server" />
        <asp:HiddenField ID="hdExpiryUnit" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblProductNo" runat="server" Lankey="SystemSetting_lblProductNumber" /></td>
                <td>
                    <asp:TextBox ID="txtPartNumber" runat="server" />
                    <ky:KYButton ID="btnSearchProd" runat="server" Text="..." CausesValidation="false" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblProduct" runat="server" Lankey="SystemSetting_lblProductName" /></td>
                <td>
                    <asp:TextBox ID="txtproduct" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Required1" runat="server" ControlToValidate="txtproduct" ErrorMessage="*" EnableClientScript="false" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblSpec" runat="server" Lankey="SystemSetting_ProductSize" /></td>
                <td><asp:TextBox ID="txtProductSpec" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblProType" runat="server" Lankey="SystemSetting_ProductType" /></td>
                <td><asp:DropDownList ID="ddlProType" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblUnit" runat="server" Lankey="SalesBehavior_Unit" /></td>
                <td><asp:TextBox ID="txtUnit" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblPrice" runat="server" Lankey="SalesBehavior_UnitPrice" /></td>
                <td><st:NumberBox ID="txtPrice" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblQty" runat="server" Lankey="SalesBehavior_Qty" /></td>
                <td>
                    <asp:TextBox ID="txtQty" runat="server" />
                    <ky:KYRegularExpressionValidator ID="vailqty" runat="server" ControlToValidate="txtQty" ErrorMessage="*" EnableClientScript="false" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblDiscount" runat="server" Lankey="SalesBehavior_Discount" /></td>
                <td>
                    <asp:TextBox ID="txtdiscount" runat="server" />
                    <ky:KYRegularExpressionValidator ID="feerange" runat="server" ControlToValidate="txtdiscount" ErrorMessage="*" EnableClientScript="false" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblRealPrice" runat="server" Lankey="COMMON_Markup_ActualPrice" /></td>
                <td><st:NumberBox ID="txtRealPrice" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTotal" runat="server" Lankey="SalesBehavior_TotalAmount" /></td>
                <td><asp:TextBox ID="txtTotal" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblSerial" runat="server" Lankey="SalesBehavior_Order_SerialNumber" /></td>
                <td>
                    <asp:TextBox ID="txtSerial" runat="server" />
                    <img id="EmailTipImg" runat="server" src="~/images/warn.gif" style="display:none" />
                </td>
            </tr>
            <tr id="serial1">
                <td><ky:KYlabel ID="lblStartDate" runat="server" Lankey="SalesBehavior_ServiceStartDate" /></td>
                <td><asp:TextBox ID="StartDate" runat="server" onchange="GetProductExpiry(0);" /></td>
            </tr>
            <tr id="serial2">
                <td><ky:KYlabel ID="lblEndDate" runat="server" Lankey="SalesBehavior_ServiceEndDate" /></td>
                <td><asp:TextBox ID="EndDate" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblNote" runat="server" Lankey="SalesBehavior_Remark" /></td>
                <td><asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" /></td>
            </tr>
        </table>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" CausesValidation="false" />
    </form>
</body>
</html>
