<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_ContractRemit" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfAmount" runat="server" />
        <asp:HiddenField ID="hfPayAmount" runat="server" />
        <ky:KYGridView ID="gvRemit" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvRemit_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                        <asp:HiddenField ID="hfRemitKey" runat="server" Value='<%# Eval("SCR_KEY") %>' />
                        <asp:HiddenField ID="hfSCPKey" runat="server" Value='<%# Eval("SCR_SCP_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SCR_REMIT_AMT" />
                <asp:BoundField DataField="SCR_REMIT_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="PAY_METHOD_DESCR" />
                <asp:BoundField DataField="EMP_NAME" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnTitle" runat="server" Text='<%# Eval("SCR_REMARK") %>' OnClick="lbtnTitle_Click" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <asp:Label ID="lblTotal" runat="server" />
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        </div>
    </form>
</body>
</html>
