<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_CostInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server">
            <ky:KYHyperLink ID="btnEdit" runat="server" ImageUrl="~/images/edit.png" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <input id="Consumer_No" runat="server" type="hidden" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblFeeNo" runat="server" Lankey="SalesBehavior_FeeNO" /></td>
                <td><asp:TextBox ID="txtFeeNo" runat="server" ReadOnly="true" /></td>
                <td><ky:KYlabel ID="lblSales" runat="server" Lankey="SalesBehavior_FeeEMP" /></td>
                <td>
                    <asp:TextBox ID="txtSales" runat="server" />
                    <asp:Image ID="btnSearchEmp" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblAmount" runat="server" Lankey="SalesBehavior_FeeExpense" /></td>
                <td><asp:TextBox ID="txtAmount" runat="server" ReadOnly="true" /></td>
                <td>
                    <ky:KYlabel ID="lblStatus" runat="server" Lankey="SalesBehavior_FeePaystatus" />
                </td>
                <td>
                    <asp:DropDownList ID="ddlStatus" runat="server" Enabled="false" />
                    <ky:KYlabel ID="lblAuditStatus" runat="server" Lankey="FlowAudit_AuditStatus" /><asp:DropDownList ID="ddlAuditStatus" runat="server" Enabled="false" />
                </td>
            </tr>
        </table>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <ky:KYGridView ID="gvFee" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvFee_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                        <asp:Label ID="custkey" runat="server" style="display:none" Text='<%# Eval("SCI_CUST_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCI_CUST_KEY_Name" />
                <asp:BoundField DataField="SCI_SC_NO" />
                <asp:BoundField DataField="SCI_REFF_KEY_Name" />
                <asp:BoundField DataField="SCI_REMARK" />
                <asp:BoundField DataField="SCI_COSTS_TYPE_Name" />
                <asp:BoundField DataField="SCI_COSTS_AMT" />
                <asp:BoundField DataField="SCI_COSTS_DT" DataFormatString="{0:yyyy-MM-dd}" />
            </Columns>
        </ky:KYGridView>
        <div id="divFlow" runat="server">
            <asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Flow %>" /><asp:DropDownList ID="ddlFlow" runat="server" DataTextField="FLOW_NAME" DataValueField="FLOW_KEY" />
        </div>
        <div id="divRecords" runat="server">
            <asp:Image ID="imgHistory" runat="server" ImageUrl="~/images/search.gif" />
            <ky:KYlabel ID="lblHistory" runat="server" Lankey="FlowAudit_AuditRecord" />
        </div>
        <ky:KYlabel ID="MessageInfo" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnSubmitToAudit" runat="server" Text="<%$ Lang:COMMON_Button_SubmitAudit %>" OnClick="btnSubmitToAudit_Click" />
            <ky:KYButton ID="btnEffect" runat="server" Text="<%$ Lang:生效 %>" OnClick="btnEffect_Click" />
            <ky:KYButton ID="btnFeeOff" runat="server" Text="<%$ Lang:冲消 %>" OnClick="btnFeeOff_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        </div>
    </form>
</body>
</html>
