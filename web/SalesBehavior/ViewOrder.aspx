<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ViewOrder" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input id="CID" runat="server" type="hidden" />
        <input id="MakerNo" runat="server" type="hidden" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblOrderNo" runat="server" Lankey="SalesBehavior_lblorderno" /></td>
                <td><asp:TextBox ID="txtOrderNO" runat="server" /></td>
                <td><ky:KYlabel ID="lblOrderDate" runat="server" Lankey="SalesBehavior_lblorderdate" /></td>
                <td><asp:TextBox ID="txtOrderDate" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="SalesBehavior_lblCustName" /></td>
                <td><asp:TextBox ID="txtCustName" runat="server" /></td>
                <td><ky:KYlabel ID="lblSales" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td><asp:DropDownList ID="ddlSales" runat="server" /><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Salesman %>" /><asp:TextBox ID="txtSaler" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblOppor" runat="server" Lankey="SalesBehavior_Opportunity" /></td>
                <td><asp:DropDownList ID="ddlOppor" runat="server" /><asp:TextBox ID="txtOppor" runat="server" /></td>
                <td><ky:KYlabel ID="lblContact" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:TextBox ID="txtcontact" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblEmail" runat="server" Lankey="COMMON_LABEL_EMAIL" /></td>
                <td><asp:TextBox ID="txtEmail" runat="server" /></td>
                <td><ky:KYlabel ID="lblAddr" runat="server" Lankey="SalesBehavior_lblAddr" /></td>
                <td><asp:TextBox ID="txtaddress" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblQuotation" runat="server" Lankey="SalesBehavior_Quotation" /></td>
                <td><asp:TextBox ID="txtquotation" runat="server" /></td>
                <td><ky:KYlabel ID="lblPayMethod" runat="server" Lankey="SalesBehavior_PayMethod" /></td>
                <td><asp:DropDownList ID="ddlPayMethod" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblPaycondition" runat="server" Lankey="SalesBehavior_PayCondition" /></td>
                <td><asp:DropDownList ID="ddlPaycondition" runat="server" /></td>
                <td><ky:KYlabel ID="lblShipDate" runat="server" Lankey="SalesBehavior_ShipDate" /></td>
                <td><asp:TextBox ID="txtShipDate" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblShipMethod" runat="server" Lankey="SalesBehavior_ShipMethod" /></td>
                <td><asp:DropDownList ID="ddlShipMethod" runat="server" /></td>
                <td><ky:KYlabel ID="lblInvoiceType" runat="server" Lankey="SalesBehavior_InvoiceType" /></td>
                <td><asp:DropDownList ID="drpInvoiceType" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblFreight" runat="server" Lankey="SalesBehavior_Freight" /></td>
                <td><st:NumberBox ID="txtFreight" runat="server" /></td>
                <td><ky:KYlabel ID="lblCommission" runat="server" Lankey="SalesBehavior_Commission" /></td>
                <td><st:NumberBox ID="txtCommission" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTotal" runat="server" Lankey="SalesBehavior_TotalAmount" /></td>
                <td><asp:TextBox ID="txttotal" runat="server" /></td>
                <td><ky:KYlabel ID="lblReceivable" runat="server" Lankey="SalesBehavior_Receivable" /></td>
                <td><st:NumberBox ID="txtReceivable" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblMaker" runat="server" Lankey="SalesBehavior_OrderCreator" /></td>
                <td><asp:TextBox ID="txtmaker" runat="server" /></td>
                <td><ky:KYlabel ID="lblStatus" runat="server" Lankey="SalesBehavior_OrderStatus" /></td>
                <td><asp:DropDownList ID="ddlOrderStatus" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lbleffectDT" runat="server" Lankey="SalesBehavior_EffectDate" Visible="false" /></td>
                <td><asp:TextBox ID="txteffectDT" runat="server" Visible="false" /></td>
                <td><ky:KYlabel ID="lblHistory" runat="server" Lankey="FlowAudit_AuditRecord" /></td>
                <td></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblRemark" runat="server" Lankey="SalesBehavior_Remark" /></td>
                <td colspan="3"><asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine" /></td>
            </tr>
        </table>
        <ky:KYGridView ID="gvorder" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvorder_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="KYCheckBox1" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="btnedit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SOD_PROD_NO" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="btnview" runat="server" Text='<%# Eval("SOD_PROD_NAME") %>' CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PROD_SPEC" />
                <asp:BoundField DataField="PROD_UNIT_PRICE" />
                <asp:BoundField DataField="SOD_ORDER_QTY" />
                <asp:BoundField DataField="SOD_SALEOFF" />
                <asp:BoundField DataField="SOD_SALEOFF2" />
                <asp:BoundField DataField="RealPrice" />
                <asp:BoundField DataField="Total" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="btSerial" runat="server" Text='<%# Eval("SOD_PROD_SERIAL") %>' CausesValidation="false" />
                        <asp:Label ID="lblRealPrice" runat="server" />
                        <asp:HiddenField ID="hfSodKey" runat="server" Value='<%# Eval("SOD_KEY") %>' />
                        <asp:HiddenField ID="hfStatus" runat="server" Value='<%# Eval("SO_ORDER_STATUS") %>' />
                        <asp:HiddenField ID="hfRealPrice" runat="server" Value='<%# Eval("RealPrice") %>' />
                        <asp:HiddenField ID="hfProductNo" runat="server" Value='<%# Eval("SOD_PROD_NO") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="QUIT_REMARK" />
            </Columns>
        </ky:KYGridView>
        <ky:KYGridView ID="gvAttachment" runat="server" AutoGenerateColumns="False">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:HyperLink ID="hlFile" runat="server" Text='<%# Eval("AT_FILE_NAME") %>' NavigateUrl='<%# "~/UploadFiles/" + Eval("AT_FILE_URL") %>' Target="_blank" />
                        <asp:HiddenField ID="hfAttKey" runat="server" Value='<%# Eval("AT_ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtdelete" runat="server" Text="<%$ Lang:删除 %>" CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
