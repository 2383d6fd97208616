<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Quotation" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript">
        // 导入的产品中有停售产品时问是否一并导入：答案记入 ImportFG (1 一并导入，0 不导入)，再由 btnImport2 回传列出导入的产品
        function importStopProdConfirm(msg) {
            document.getElementById('ImportFG').value = confirm(msg) ? '1' : '0';
            document.getElementById('btnImport2').click();
        }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <div id="topEditDiv" runat="server">
            <ky:KYHyperLink ID="btnEdit" runat="server" ImageUrl="~/images/edit.png" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <asp:HiddenField ID="OpType" runat="server" />
        <asp:HiddenField ID="hfQuotNo" runat="server" />
        <asp:HiddenField ID="hfcustKey" runat="server" />
        <asp:HiddenField ID="hfSalesNo" runat="server" />
        <asp:HiddenField ID="hfTotal" runat="server" />
        <asp:HiddenField ID="hfImportFg" runat="server" />
        <asp:HiddenField ID="hfExportPath" runat="server" />
        <asp:HiddenField ID="gvFlag" runat="server" />
        <asp:HiddenField ID="hfMsg" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
        <asp:HiddenField ID="hfItemNo" runat="server" Value="1" />
        <asp:HiddenField ID="filechk" runat="server" />
        <asp:HiddenField ID="ImportFG" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblQuotationNo" runat="server" Lankey="SalesBehavior_QuotationNo" /></td>
                <td>
                    <asp:TextBox ID="txtQuotationNo" runat="server" />
                    <ky:KYCustomValidator ID="KYCustomValidator1" runat="server" ControlToValidate="txtQuotationNo" />
                </td>
                <td><ky:KYlabel ID="lblQuotationDate" runat="server" Lankey="SalesBehavior_QuotationDate" /></td>
                <td><asp:TextBox ID="txtQuotationDate" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="SalesBehavior_lblCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Required3" runat="server" ControlToValidate="txtCustName" EnableClientScript="false" Text="*" />
                    <asp:ImageButton ID="btnSearchCust" runat="server" ImageUrl="~/images/search.gif" OnClick="btnSearchCust_Click" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" />
                </td>
                <td><ky:KYlabel ID="lblContact" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:TextBox ID="txtContact" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblEmail" runat="server" Lankey="CustomerResource_Email" /></td>
                <td><asp:TextBox ID="txtEmail" runat="server" /></td>
                <td><ky:KYlabel ID="lblAddr" runat="server" Lankey="SalesBehavior_lblAddr" /></td>
                <td><asp:TextBox ID="txtShipTo" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblSales" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td>
                    <asp:DropDownList ID="ddlSales" runat="server" AutoPostBack="true" OnTextChanged="ddlSales_TextChanged" />
                    <asp:TextBox ID="txtSales" runat="server" />
                </td>
                <td><ky:KYlabel ID="lblOppor" runat="server" Lankey="SalesBehavior_Opportunity" /></td>
                <td>
                    <asp:DropDownList ID="ddlOppor" runat="server" />
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_NewOpportunity %>" /><asp:TextBox ID="txtOppor" runat="server" />
                    <asp:ImageButton ID="ibtnOpporNew" runat="server" ImageUrl="~/images/add.gif" OnClick="ibtnOpporNew_Click" AlternateText="<%$ Lang:COMMON_Markup_NewOpportunity %>" />
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_InvoiceType %>" /></td>
                <td><asp:DropDownList ID="drpInvoiceType" runat="server" /></td>
                <td><ky:KYlabel ID="lblReport" runat="server" Lankey="COMMON_EditInfo_CreateBy" /></td>
                <td><asp:TextBox ID="txtreport" runat="server" ReadOnly="true" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblStatus" runat="server" Lankey="SalesBehavior_QuotationStatus" /></td>
                <td><asp:DropDownList ID="ddlStatus" runat="server" Enabled="false" /></td>
                <td><ky:KYlabel ID="lblAuditStatus" runat="server" Lankey="FlowAudit_AuditCurrentStatus" /></td>
                <td><asp:DropDownList ID="ddlAuditStatus" runat="server" Enabled="false" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTotal" runat="server" Lankey="SalesBehavior_TotalAmount" /></td>
                <td><asp:TextBox ID="txttotal" runat="server" ReadOnly="true" /></td>
                <td><ky:KYlabel ID="lblRemark" runat="server" Lankey="SalesBehavior_Instruction" /></td>
                <td><asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine" /></td>
            </tr>
        </table>
        <ky:KYLinkButton ID="lnkRelateActivity" runat="server" Text="<%$ Lang:SalesBehavior_RelateActivity %>" />
        <asp:Panel ID="uploadPnl" runat="server">
            <asp:FileUpload ID="myFile" runat="server" />
            <ky:KYButton ID="btnImport" runat="server" Text="<%$ Lang:导入 %>" OnClick="btnImport_Click" />
            <ky:KYButton ID="btnImport2" runat="server" style="display:none" OnClick="btnImport2_Click" />
            <asp:Image ID="imgWarn" runat="server" ImageUrl="~/images/warn.gif" />
            <a id="HPFormat" runat="server"><img id="imgFormat" runat="server" src="~/images/excel.gif" /></a>
        </asp:Panel>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvQuotProduct" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvQuotProduct_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                        <asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("QUIT_KEY") %>' />
                        <asp:HiddenField ID="hfProductNo" runat="server" Value='<%# Eval("QUIT_PROD_NO") %>' />
                        <asp:HiddenField ID="hfProductQuotPrice" runat="server" Value='<%# Eval("QUIT_PRICE") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblSeq" runat="server" Text='<%# Container.DataItemIndex + 1 %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="QUIT_PROD_NO" />
                <asp:BoundField DataField="QUIT_PROD_NAME" />
                <asp:BoundField DataField="PROD_SPEC" />
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblQuotPrice" runat="server" Text='<%# Eval("QUIT_PRICE", "{0:#,##0.00}") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="QUIT_UNIT" />
                <asp:BoundField DataField="QUIT_QTY" />
                <asp:BoundField DataField="QUIT_AMT" />
                <asp:BoundField DataField="QUIT_REMARK" />
            </Columns>
        </ky:KYGridView>
        <asp:GridView ID="gvAttachment" runat="server" AutoGenerateColumns="False">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:HiddenField ID="hfAttKey" runat="server" Value='<%# Eval("AT_ID") %>' />
                        <asp:HyperLink ID="hlAttachment" runat="server" Text='<%# Eval("AT_FILE_NAME") %>' NavigateUrl='<%# "~/SystemSetting/DownloadFile.aspx?atId=" + Eval("AT_ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtdelete" runat="server" Text="X" OnClick="lbtdelete_Click" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <table>
            <tr id="trUpLoad" runat="server">
                <td>
                    <asp:FileUpload ID="RelatedFile" runat="server" />
                    <ky:KYButton ID="btnUpload" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btnUpload_Click" />
                    <asp:Label ID="lblFileUp" runat="server" />
                    <asp:Label ID="filelen" runat="server" />
                </td>
            </tr>
        </table>
        <div id="divFlow" runat="server">
            <asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Flow %>" /><asp:DropDownList ID="ddlFlow" runat="server" DataTextField="FLOW_NAME" DataValueField="FLOW_KEY" />
        </div>
        <div id="divRecords" runat="server">
            <asp:Image ID="imgHistory" runat="server" ImageUrl="~/images/search.gif" />
            <ky:KYlabel ID="lblHistory" runat="server" Lankey="FlowAudit_AuditRecord" />
        </div>
        <asp:CheckBox ID="chkSendMail" runat="server" Text="<%$ Lang:COMMON_Markup_SendEMail %>" />
        <asp:CheckBox ID="chkSendAtt" runat="server" Text="<%$ Lang:SalesBehavior_WithAttachment %>" />
        <asp:Label ID="lblMsg" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnSubmitToAudit" runat="server" Text="<%$ Lang:COMMON_Button_SubmitAudit %>" OnClick="btnSubmitToAudit_Click" />
            <ky:KYButton ID="btnEffect" runat="server" Text="<%$ Lang:生效 %>" OnClick="btnEffect_Click" />
            <ky:KYButton ID="btnCopy" runat="server" Text="<%$ Lang:COMMON_Markup_Copy %>" OnClick="btnCopy_Click" />
            <ky:KYButton ID="btnExportToExcel" runat="server" Text="<%$ Lang:导出 %>" OnClick="btnExportToExcel_Click" />
            <ky:KYButton ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" OnClick="btnPrint_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        </div>
    </form>
</body>
</html>
