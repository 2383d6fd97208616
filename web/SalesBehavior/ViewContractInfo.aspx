<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ViewContractInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input id="Signorno" runat="server" type="hidden" />
        <input id="CID" runat="server" type="hidden" />
        <asp:HiddenField ID="hfSrKey" runat="server" />
        <asp:HiddenField ID="hfLostWarnMsg" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblcatract" runat="server" Lankey="SalesBehavior_ContractNo" /></td>
                <td><asp:TextBox ID="txtcontractNo" runat="server" /></td>
                <td><ky:KYlabel ID="lblSignDT" runat="server" Lankey="SalesBehavior_ContractSignDT" /></td>
                <td>
                    <asp:TextBox ID="txtSignDate" runat="server" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblorder" runat="server" Lankey="SalesBehavior_OrderNo" /></td>
                <td>
                    <asp:TextBox ID="txtorderno" runat="server" />
                </td>
                <td><ky:KYlabel ID="lblsignor" runat="server" Lankey="SalesBehavior_signor" /></td>
                <td>
                    <asp:TextBox ID="txtsignor" runat="server" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblcust" runat="server" Lankey="SalesBehavior_ContractCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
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
        </table>
        <ky:KYlabel ID="KYlabel4" runat="server" Lankey="SalesBehavior_Product" />
        <ky:KYGridView ID="gvorderList" runat="server" AutoGenerateColumns="False" Width="100%">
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
                        <asp:HiddenField ID="PayItemsKey" runat="server" Value='<%# Eval("SCP_KEY") %>' />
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
                        <asp:LinkButton ID="lbHasPay" runat="server" Text='<%# Eval("HAS_PAY_AMT") %>' />
                        <asp:LinkButton ID="lnkRemit" runat="server" Text="<%$ Lang:COMMON_Markup_Remittance %>" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div>
            <asp:ImageButton ID="historyIMG" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:SalesBehavior_RemitRecord %>" />
            <ky:KYLinkButton ID="historylbl" runat="server" Text="<%$ Lang:SalesBehavior_RemitRecord %>" />
            <asp:Label ID="lbl1" runat="server" />
            <asp:Label ID="lbl2" runat="server" />
        </div>
        <ky:KYlabel ID="KYlabel5" runat="server" Lankey="SalesBehavior_Remark" />
        <asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine" />
        <ky:KYGridView ID="gvContractAttachment" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvContractAttachment_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblKey" runat="server" Text='<%# Eval("AT_ID") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AT_FILE_NAME" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtdelete" runat="server" CommandName="Delete" Text="<%$ Lang:删除 %>" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div>
            <asp:Image ID="imgHistory" runat="server" ImageUrl="~/images/search.gif" />
            <ky:KYlabel ID="lblHistory" runat="server" Lankey="FlowAudit_AuditRecord" />
        </div>
        <div>
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        </div>
    </form>
</body>
</html>
