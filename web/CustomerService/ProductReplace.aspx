<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerService_ProductReplace" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function returnVal(val) { window.returnValue = val; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table id="tbbase" runat="server">
            <tr>
                <td colspan="2"><ky:KYlabel ID="lblnote" runat="server" Lankey="COMMON_LABLE_PRODUCT_REPLACE" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblOldSerial" runat="server" Lankey="COMMON_LABLE_PRODUCT_OSERIAL" /></td>
                <td><asp:TextBox ID="txtOldSerial" runat="server" />
                    <ky:KYButton ID="btnRelation" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnRelation_Click" CausesValidation="false" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblNewSerial" runat="server" Lankey="COMMON_LABLE_PRODUCT_NSERIAL" /></td>
                <td><asp:TextBox ID="txtNewSerial" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqNewSerial" runat="server" ControlToValidate="txtNewSerial" ErrorMessage="*" EnableClientScript="false" /></td>
            </tr>
        </table>
        <ky:KYlabel ID="KYlabel3" runat="server" Lankey="DD" />
        <ky:KYGridView ID="gvorder" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvorder_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="LinkOrderNo" runat="server" Text='<%# Eval("SOD_ORDER_NO") %>' />
                        <asp:HiddenField ID="hfSodKey" runat="server" Value='<%# Eval("SOD_KEY") %>' />
                        <asp:HiddenField ID="hfProdName" runat="server" Value='<%# Eval("SOD_PROD_NAME") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SOD_PROD_NO" />
                <asp:BoundField DataField="SOD_ORDER_QTY" />
                <asp:BoundField DataField="SOD_REAL_PRICE" />
                <asp:BoundField DataField="SOD_AMOUNT" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYlabel ID="lblMsg" runat="server" />
            <ky:KYButton ID="btnChange" runat="server" Text="<%$ Lang:COMMON_Markup_Replace %>" OnClick="btnChange_Click" />
            <ky:KYButton ID="btnCancle" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancle_Click" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
