<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ContractRemitInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfContractNo" runat="server" />
        <asp:HiddenField ID="hfOptype" runat="server" />
        <asp:HiddenField ID="hfPayItemTotal" runat="server" />
        <asp:HiddenField ID="hfmsg" runat="server" />
        <asp:HiddenField ID="hfSCPKey" runat="server" />
        <asp:HiddenField ID="hfRemitKey" runat="server" />
        <asp:HiddenField ID="hfCreatorNo" runat="server" />
        <ky:KYlabel ID="lblterms" runat="server" Lankey="SalesBehavior_PayItems" />
        <ky:KYGridView ID="gvPayterms" runat="server" AutoGenerateColumns="False" Width="100%">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:HiddenField ID="hfPayItemsKey" runat="server" Value='<%# Eval("SCP_KEY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCP_PAY_PERC" DataFormatString="{0:f2}" />
                <asp:BoundField DataField="SCP_PAY_AMT" />
                <asp:BoundField DataField="SCP_PAY_DT" DataFormatString="{0:yyyy-MM-dd}" />
            </Columns>
        </ky:KYGridView>
        <table>
            <tr>
                <td><ky:KYlabel ID="KYlabel3" runat="server" Lankey="SalesBehavior_ContractPayMethod" /></td>
                <td><asp:DropDownList ID="ddlPayMethod" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblpaydate" runat="server" Lankey="SalesBehavior_RemitDate" /></td>
                <td>
                    <ky:DatePicker ID="txtPayDate" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqdate" runat="server" ControlToValidate="txtPayDate" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel1" runat="server" Lankey="SalesBehavior_RemitAmount" /></td>
                <td>
                    <st:NumberBox ID="txtPayAcount" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqAmount" runat="server" ControlToValidate="txtPayAcount" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel6" runat="server" Lankey="SalesBehavior_Remark" /></td>
                <td><asp:TextBox ID="txRemark" runat="server" TextMode="MultiLine" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel4" runat="server" Lankey="SalesBehavior_Remit_Creator" /></td>
                <td><asp:TextBox ID="txtCreator" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="KYlabel2" runat="server" Lankey="SalesBehavior_PayEnd" /></td>
                <td><asp:CheckBox ID="chkEndFG" runat="server" /></td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
