<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ViewQuotationInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="frmQuotation" runat="server">
        <div id="topEditDiv" runat="server"></div>
        <asp:HiddenField ID="filechk" runat="server" />
        <asp:HiddenField ID="gvFlag" runat="server" />
        <asp:HiddenField ID="chanceid" runat="server" />
        <asp:HiddenField ID="hfcustKey" runat="server" />
        <asp:HiddenField ID="hfSalesNo" runat="server" />
        <asp:HiddenField ID="OpType" runat="server" />
        <asp:HiddenField ID="hfQuotNo" runat="server" />
        <asp:HiddenField ID="hfImportFg" runat="server" />
        <asp:HiddenField ID="hfMsg" runat="server" />
        <asp:HiddenField ID="ImportFG" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
        <asp:HiddenField ID="hfItemNo" runat="server" />
        <asp:HiddenField ID="hfExportPath" runat="server" />
        <asp:HiddenField ID="hfTotal" runat="server" />
        <ky:KYlabel ID="lblBaseInfo" runat="server" Lankey="SalesBehavior_ViewQuotationInfo" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblQuotationNo" runat="server" Lankey="SalesBehavior_QuotationNo" /></td>
                <td>
                    <asp:TextBox ID="txtQuotationNo" runat="server" />
                    <ky:KYCustomValidator ID="KYCustomValidator1" runat="server" ControlToValidate="txtQuotationNo" />
                    <ky:KYRegularExpressionValidator ID="RegularEx1" runat="server" ControlToValidate="txtQuotationNo" />
                </td>
                <td><ky:KYlabel ID="lblQuotationDate" runat="server" Lankey="SalesBehavior_QuotationDate" /></td>
                <td>
                    <ky:DatePicker ID="txtQuotationDate" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Required1" runat="server" ControlToValidate="txtQuotationDate" Text="*" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="SalesBehavior_lblCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <asp:Button ID="btnSearchCust" runat="server" Text="..." />
                </td>
                <td><ky:KYlabel ID="KYlabel2" runat="server" Lankey="COMMON_EditInfo_CreateBy" /></td>
                <td><asp:TextBox ID="txtreport" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblContact" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:TextBox ID="txtContact" runat="server" /></td>
                <td><ky:KYlabel ID="lblEmail" runat="server" Lankey="CustomerResource_Email" /></td>
                <td>
                    <asp:TextBox ID="txtEmail" runat="server" />
                    <ky:KYRegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblAccountSales" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td>
                    <asp:DropDownList ID="ddlSales" runat="server" />
                    <asp:TextBox ID="txtSales" runat="server" />
                </td>
                <td><ky:KYlabel ID="KYlabel4" runat="server" Lankey="SalesBehavior_Opportunity" /></td>
                <td>
                    <asp:DropDownList ID="ddlOppor" runat="server" />
                    <asp:TextBox ID="txtOppor" runat="server" />
                    <ky:KYImageButton ID="ibtnOpporNew" runat="server" ImageUrl="~/images/add.gif" AlternateText="<%$ Lang:COMMON_Markup_NewOpportunity %>" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblShipTo" runat="server" Lankey="SalesBehavior_lblAddr" /></td>
                <td><asp:TextBox ID="txtShipTo" runat="server" /></td>
                <td><ky:KYlabel ID="KYlabel20" runat="server" Lankey="SalesBehavior_InvoiceType" /></td>
                <td><asp:DropDownList ID="drpInvoiceType" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="SalesBehavior_Instruction" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine" />
                    <ky:KYlabel ID="Limitlen" runat="server" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblExcelTemplate" runat="server" Lankey="SalesBehavior_Format" /></td>
                <td id="uploadPnl" runat="server">
                    <asp:FileUpload ID="myFile" runat="server" />
                    <a id="HPFormat" runat="server"><img id="imgFormat" runat="server" src="~/images/excel.gif" /></a>
                </td>
            </tr>
        </table>
        <ky:KYlabel ID="KYlabel1" runat="server" />
        <ky:KYGridView ID="gvQuotProduct" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvQuotProduct_RowDataBound">
            <Columns>
                <asp:TemplateField />
                <asp:TemplateField />
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="QUIT_PROD_NO" />
                <asp:BoundField DataField="QUIT_PROD_NAME" />
                <asp:BoundField DataField="PROD_SPEC" />
                <asp:BoundField DataField="QUIT_PRICE" DataFormatString="{0:#,##0.00}" />
                <asp:BoundField DataField="QUIT_UNIT" />
                <asp:BoundField DataField="QUIT_QTY" />
                <asp:BoundField DataField="QUIT_AMT" DataFormatString="{0:#,##0.00}" />
                <asp:BoundField DataField="QUIT_REMARK" />
            </Columns>
        </ky:KYGridView>
        <ky:KYlabel ID="KYlabel7" runat="server" Lankey="SalesBehavior_TotalAmount" />
        <asp:TextBox ID="txttotal" runat="server" />
        <ky:KYlabel ID="KYlabel16" runat="server" />
        <ky:KYGridView ID="gvAttachment" runat="server" AutoGenerateColumns="False">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:HyperLink ID="hlAttachment" runat="server" Text='<%# Eval("AT_FILE_NAME") %>' NavigateUrl='<%# "~/SystemSetting/DownloadFile.aspx?atId=" + Eval("AT_ID") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField />
            </Columns>
        </ky:KYGridView>
        <table>
            <tr id="trUpLoad" runat="server">
                <td>
                    <asp:FileUpload ID="RelatedFile" runat="server" />
                    <ky:KYlabel ID="filelen" runat="server" />
                    <ky:KYlabel ID="lblFileUp" runat="server" />
                </td>
            </tr>
        </table>
        <div id="divFlow" runat="server">
            <ky:KYlabel ID="KYlabel19" runat="server" Lankey="FlowAudit_Flow" />
            <asp:DropDownList ID="ddlFlow" runat="server" />
        </div>
        <div id="divRecords" runat="server">
            <img id="imgHistory" runat="server" src="~/images/search.gif" alt="" />
            <ky:KYlabel ID="lblHistory" runat="server" Lankey="FlowAudit_AuditRecord" />
        </div>
        <ky:KYCheckBox ID="chkSendMail" runat="server" Text="<%$ Lang:COMMON_Markup_SendEMail %>" />
        <ky:KYCheckBox ID="chkSendAtt" runat="server" Text="<%$ Lang:SalesBehavior_WithAttachment %>" />
        <ky:KYlabel ID="KYlabel15" runat="server" />
        <asp:Label ID="lblMsg" runat="server" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
