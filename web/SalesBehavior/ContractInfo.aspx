<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ContractInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server">
            <ky:KYHyperLink ID="btnEdit" runat="server" ImageUrl="~/images/edit.png" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <input id="Signorno" runat="server" type="hidden" />
        <input id="CID" runat="server" type="hidden" />
        <input id="oppkey" runat="server" type="hidden" />
        <asp:HiddenField ID="hfShow" runat="server" />
        <asp:HiddenField ID="hfSrKey" runat="server" />
        <asp:HiddenField ID="hfLostWarnMsg" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblcatract" runat="server" Lankey="SalesBehavior_ContractNo" /></td>
                <td><asp:TextBox ID="txtcontractNo" runat="server" /></td>
                <td><ky:KYlabel ID="lblSignDT" runat="server" Lankey="SalesBehavior_ContractSignDT" /></td>
                <td>
                    <ky:DatePicker ID="txtSignDate" runat="server" />
                    <ky:KYRequiredFieldValidator ID="signdt" runat="server" ControlToValidate="txtSignDate" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblorder" runat="server" Lankey="SalesBehavior_OrderNo" /></td>
                <td>
                    <asp:TextBox ID="txtorderno" runat="server" />
                    <asp:Button ID="btnseachorderno" runat="server" Text="..." OnClick="btnseachorderno_Click" CausesValidation="false" />
                    <ky:KYRequiredFieldValidator ID="reqorder" runat="server" ControlToValidate="txtorderno" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblsignor" runat="server" Lankey="SalesBehavior_signor" /></td>
                <td>
                    <asp:TextBox ID="txtsignor" runat="server" />
                    <asp:Button ID="btnSerchEMP" runat="server" Text="..." CausesValidation="false" />
                    <ky:KYRequiredFieldValidator ID="reqEMP" runat="server" ControlToValidate="txtsignor" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblcust" runat="server" Lankey="SalesBehavior_ContractCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqcust" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblcontact" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:TextBox ID="txtcontact" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel7" runat="server" Lankey="SalesBehavior_ContractSubject" /></td>
                <td><asp:TextBox ID="txtContractSubject" runat="server" /></td>
                <td><ky:KYlabel ID="lbladress" runat="server" Lankey="SalesBehavior_lblAddr" /></td>
                <td><asp:TextBox ID="txtcustadress" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td><asp:TextBox ID="txtSales" runat="server" /></td>
                <td><ky:KYlabel ID="KYlabel2" runat="server" Lankey="SalesBehavior_Amount" /></td>
                <td><asp:TextBox ID="txtAmount" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel20" runat="server" Lankey="SalesBehavior_InvoiceType" /></td>
                <td><asp:DropDownList ID="drpInvoiceType" runat="server" /></td>
                <td><ky:KYlabel ID="lbleffectDT" runat="server" Lankey="SalesBehavior_EffectDT" Visible="false" /></td>
                <td><asp:TextBox ID="txteffectDT" runat="server" Visible="false" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblStatus" runat="server" Lankey="SalesBehavior_ContractStatus" /></td>
                <td><asp:DropDownList ID="ddlStatus" runat="server" /></td>
                <td><ky:KYlabel ID="lblAuditStatus" runat="server" Lankey="SalesBehavior_AuditStatus" /></td>
                <td><asp:DropDownList ID="ddlAuditStatus" runat="server" /></td>
            </tr>
        </table>
        <ky:KYlabel ID="KYlabel4" runat="server" Lankey="SalesBehavior_Product" />
        <div id="quotProdHeader" runat="server"></div>
        <ky:KYGridView ID="gvorderList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvorderList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="SOD_PROD_NO" />
                <asp:BoundField DataField="SOD_PROD_NAME" />
                <asp:BoundField DataField="PROD_SPEC" />
                <asp:BoundField DataField="SOD_ORDER_QTY" />
                <asp:BoundField DataField="SOD_ORDER_PRICE" />
                <asp:BoundField DataField="SOD_SALEOFF" />
                <asp:BoundField DataField="SALEOFF_AMT" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="lblRealPrice" runat="server" Text='<%# Eval("SOD_REAL_PRICE") %>' />
                        <asp:Label ID="lblProductNo" runat="server" style="display:none" Text='<%# Eval("SOD_PROD_NO") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PRODUCTTOTAL" />
            </Columns>
        </ky:KYGridView>
        <ky:KYlabel ID="KYlabel3" runat="server" Lankey="SalesBehavior_PayItems" />
        <ky:KYGridView ID="gvPayterms" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvPayterms_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" CausesValidation="false" />
                        <asp:Label ID="PayItemsKey" runat="server" style="display:none" Text='<%# Eval("SCP_KEY") %>' />
                        <asp:HiddenField ID="hfPayItemsKey" runat="server" Value='<%# Eval("SCP_KEY") %>' />
                        <asp:HiddenField ID="hfScNo" runat="server" Value='<%# Eval("SCP_SC_NO") %>' />
                        <asp:HiddenField ID="hfStatus" runat="server" Value='<%# Eval("LOAD_STATUS") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCP_PAY_PERC" DataFormatString="{0:f2}" />
                <asp:BoundField DataField="SCP_PAY_AMT" />
                <asp:BoundField DataField="SCP_PAY_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbHasPay" runat="server" Text='<%# Eval("HAS_PAY_AMT") %>' OnClick="lbHasPay_Click" CausesValidation="false" />
                        <asp:LinkButton ID="lnkRemit" runat="server" Text="<%$ Lang:COMMON_Markup_Remittance %>" OnClick="lnkRemit_Click" CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" CausesValidation="false" />
            <ky:KYButton ID="btndel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btndel_Click" CausesValidation="false" />
        </div>
        <div id="historydiv" runat="server">
            <input id="historyIMG" runat="server" type="image" src="../images/search.gif" onserverclick="historyIMG_ServerClick" alt="<%$ Lang:SalesBehavior_RemitRecord %>" />
            <ky:KYLinkButton ID="historylbl" runat="server" Text="<%$ Lang:SalesBehavior_RemitRecord %>" OnClick="historylbl_Click" CausesValidation="false" />
            <asp:Label ID="lbl1" runat="server" />
            <asp:Label ID="lbl2" runat="server" />
        </div>
        <ky:KYlabel ID="KYlabel5" runat="server" Lankey="SalesBehavior_Remark" />
        <ky:KYlabel ID="lblterms" runat="server" />
        <ky:KYlabel ID="KYlabel6" runat="server" />
        <asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine" />
        <table>
            <tr id="trUpload" runat="server">
                <td><ky:KYlabel ID="lblRelatedFile" runat="server" Lankey="SalesBehavior_AttachmentName" /></td>
                <td>
                    <asp:FileUpload ID="RelatedFile" runat="server" />
                    <ky:KYButton ID="btnUpload" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btnUpload_Click" CausesValidation="false" />
                    <ky:KYlabel ID="filelen" runat="server" />
                    <ky:KYlabel ID="lblFileUp" runat="server" />
                </td>
            </tr>
        </table>
        <ky:KYGridView ID="gvContractAttachment" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvContractAttachment_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblKey" runat="server" Text='<%# Eval("AT_ID") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AT_FILE_NAME" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtdelete" runat="server" CommandName="Delete" Text="<%$ Lang:删除 %>" OnClick="lbtdelete_Click" CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div id="divFlow" runat="server">
            <ky:KYlabel ID="KYlabel19" runat="server" Lankey="FlowAudit_Flow" />
            <asp:DropDownList ID="ddlFlow" runat="server" DataTextField="FLOW_NAME" DataValueField="FLOW_KEY" />
        </div>
        <div id="divRecords" runat="server">
            <img id="imgHistory" runat="server" src="../images/search.gif" alt="" />
            <ky:KYlabel ID="lblHistory" runat="server" Lankey="FlowAudit_AuditRecord" />
        </div>
        <ky:KYlabel ID="MessageInfo" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnSubmitToAudit" runat="server" Text="<%$ Lang:COMMON_Button_SubmitAudit %>" OnClick="btnSubmitToAudit_Click" CausesValidation="false" />
            <ky:KYButton ID="btnEffect" runat="server" Text="<%$ Lang:生效 %>" OnClick="btnEffect_Click" CausesValidation="false" />
            <ky:KYButton ID="btnEndCase" runat="server" Text="<%$ Lang:COMMON_Markup_Won %>" OnClick="btnEndCase_Click" CausesValidation="false" />
            <ky:KYButton ID="btnInvalid" runat="server" Text="<%$ Lang:作废 %>" CausesValidation="false" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
