<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_NewOrder" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfKey" runat="server" />
        <asp:HiddenField ID="hfStatus" runat="server" />
        <asp:HiddenField ID="hfMsg" runat="server" />
        <asp:HiddenField ID="hfLostWarnMsg" runat="server" />
        <asp:HiddenField ID="hfExportPath" runat="server" />
        <asp:HiddenField ID="hfItemNo" runat="server" Value="1" />
        <input id="CID" runat="server" type="hidden" />
        <input id="MakerNo" runat="server" type="hidden" />
        <div id="topEditDiv" runat="server">
            <ky:KYHyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <table>
            <tr>
                <td><ky:KYlabel ID="lblOrderNo" runat="server" Lankey="SalesBehavior_lblorderno" /></td>
                <td>
                    <asp:TextBox ID="txtOrderNO" runat="server" />
                    <ky:KYCustomValidator ID="KYCustomValidator1" runat="server" ControlToValidate="txtOrderNO" ErrorMessage="*" EnableClientScript="false" />
                </td>
                <td><ky:KYlabel ID="lblOrderDate" runat="server" Lankey="SalesBehavior_lblorderdate" /></td>
                <td><asp:TextBox ID="txtOrderDate" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="SalesBehavior_lblCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqcust" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" EnableClientScript="false" />
                    <ky:KYButton ID="btnSearchCust" runat="server" Text="..." OnClick="btnSearchCust_Click" CausesValidation="false" />
                </td>
                <td><ky:KYlabel ID="lblSales" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td>
                    <asp:DropDownList ID="ddlSales" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSales_onchange" />
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Salesman %>" /><asp:TextBox ID="txtSaler" runat="server" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblOppor" runat="server" Lankey="SalesBehavior_Opportunity" /></td>
                <td>
                    <asp:DropDownList ID="ddlOppor" runat="server" />
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_NewOpportunity %>" /><asp:TextBox ID="txtOppor" runat="server" />
                    <asp:ImageButton ID="ibtnOpporNew" runat="server" ImageUrl="~/images/add.gif" OnClick="ibtnOpporNew_Click" CausesValidation="false" AlternateText="<%$ Lang:COMMON_Markup_NewOpportunity %>" />
                </td>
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
                <td>
                    <asp:TextBox ID="txtquotation" runat="server" ReadOnly="true" />
                    <ky:KYButton ID="btnquto" runat="server" Text="..." OnClick="btnquto_Click" CausesValidation="false" />
                </td>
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
                <td><asp:TextBox ID="txttotal" runat="server" ReadOnly="true" /></td>
                <td><ky:KYlabel ID="lblReceivable" runat="server" Lankey="SalesBehavior_Receivable" /></td>
                <td><st:NumberBox ID="txtReceivable" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblMaker" runat="server" Lankey="SalesBehavior_OrderCreator" /></td>
                <td><asp:TextBox ID="txtmaker" runat="server" ReadOnly="true" /></td>
                <td>
                    <ky:KYlabel ID="lblStatus" runat="server" Lankey="SalesBehavior_OrderStatus" />
                </td>
                <td>
                    <asp:DropDownList ID="ddlStatus" runat="server" Enabled="false" />
                    <ky:KYlabel ID="lblAuditStatus" runat="server" Lankey="FlowAudit_AuditStatus" /><asp:DropDownList ID="ddlAuditStatus" runat="server" Enabled="false" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lbleffectDT" runat="server" Lankey="SalesBehavior_EffectDate" Visible="false" /></td>
                <td><asp:TextBox ID="txteffectDT" runat="server" ReadOnly="true" Visible="false" /></td>
                <td><ky:KYLinkButton ID="lnkRelateActivity" runat="server" Text="<%$ Lang:SalesBehavior_RelateActivity %>" /></td>
                <td></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblRemark" runat="server" Lankey="SalesBehavior_Remark" /></td>
                <td colspan="3"><asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine" /></td>
            </tr>
        </table>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" CausesValidation="false" />
            <ky:KYButton ID="btndel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btndel_Click" CausesValidation="false" />
        </div>
        <ky:KYGridView ID="gvorder" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvorder_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="KYCheckBox1" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="btnedit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="btnedit_Click" CausesValidation="false" /></ItemTemplate>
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
        <table>
            <tr id="trUpLoad" runat="server">
                <td><ky:KYlabel ID="lblRelatedFile" runat="server" Lankey="SalesBehavior_AttachmentName" /></td>
                <td>
                    <asp:FileUpload ID="RelatedFile" runat="server" />
                    <ky:KYButton ID="btnUpload" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btnUpload_Click" CausesValidation="false" />
                    <ky:KYlabel ID="lblFileUp" runat="server" />
                </td>
            </tr>
        </table>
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
                    <ItemTemplate><asp:LinkButton ID="lbtdelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="lbtdelete_Click" CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div>
            <asp:CheckBox ID="chkSendMail" runat="server" Text="<%$ Lang:COMMON_Markup_SendEMail %>" />
            <asp:CheckBox ID="chkSendAtt" runat="server" Text="<%$ Lang:SalesBehavior_WithAttachment %>" />
        </div>
        <div id="divFlow" runat="server">
            <asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Flow %>" /><asp:DropDownList ID="ddlFlow" runat="server" DataTextField="FLOW_NAME" DataValueField="FLOW_KEY" />
        </div>
        <div id="divRecords" runat="server">
            <asp:Image ID="imgHistory" runat="server" ImageUrl="~/images/history.gif" />
            <ky:KYlabel ID="lblHistory" runat="server" Lankey="FlowAudit_AuditRecord" />
        </div>
        <ky:KYlabel ID="MessageInfo" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnSubmitToAudit" runat="server" Text="<%$ Lang:COMMON_Button_SubmitAudit %>" OnClick="btnSubmitToAudit_Click" CausesValidation="false" />
            <ky:KYButton ID="btnSubmitToComplete" runat="server" Text="<%$ Lang:COMMON_Markup_Confirm %>" OnClick="btnSubmitToComplete_Click" CausesValidation="false" />
            <ky:KYButton ID="btnInvalid" runat="server" Text="<%$ Lang:作废 %>" CausesValidation="false" />
            <ky:KYButton ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" OnClick="btnPrint_Click" CausesValidation="false" />
            <ky:KYButton ID="btnExportToExcel" runat="server" Text="<%$ Lang:导出 %>" OnClick="btnExportToExcel_Click" CausesValidation="false" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
