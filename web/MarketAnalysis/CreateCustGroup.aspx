<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_CreateCustGroup" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" OnAsyncPostBackError="ScriptManager1_AsyncPostBackError"></asp:ScriptManager>
        <asp:HiddenField ID="hdfValue" runat="server" />
        <asp:HiddenField ID="hdfValueDesc" runat="server" />
        <asp:HiddenField ID="hdfCustomerGroupID" runat="server" />
        <table>
            <tr>
                <td>
                    <asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged"></asp:DropDownList>
                    <asp:GridView ID="gvColumnDefine" runat="server" AutoGenerateColumns="false" DataKeyNames="COL_ID" ShowHeader="false"
                        OnRowDataBound="gv_RowDataBound" OnSelectedIndexChanged="gvColumnDefine_SelectedIndexChanged">
                        <Columns><asp:BoundField DataField="COL_BUS_NM" /></Columns>
                    </asp:GridView>
                </td>
                <td>
                    <asp:RadioButtonList ID="rblAndOr1" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rblAndOr1_SelectedIndexChanged">
                        <asp:ListItem Value=" AND ">并且</asp:ListItem>
                        <asp:ListItem Value=" OR ">或者</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:DropDownList ID="ddlOperator" runat="server"></asp:DropDownList>
                    <asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
                    <ky:KYButton ID="btnOK" runat="server" CausesValidation="false" Text="确定" OnClick="btnOK_Click" />
                </td>
            </tr>
        </table>
        <asp:GridView ID="gvExpression" runat="server" AutoGenerateColumns="false" DataKeyNames="ExpressionNo" ShowHeader="false"
            OnRowDataBound="gv_RowDataBound" OnSelectedIndexChanged="gvExpression_SelectedIndexChanged">
            <Columns><asp:BoundField DataField="ExpressionText" /></Columns>
        </asp:GridView>
        <ky:KYButton ID="btnDeleteExpression" runat="server" CausesValidation="false" Text="删除" OnClick="btnDeleteExpression_Click" />
        <asp:RadioButtonList ID="rblAndOr2" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rblAndOr2_SelectedIndexChanged">
            <asp:ListItem Value=" AND ">并且</asp:ListItem>
            <asp:ListItem Value=" OR ">或者</asp:ListItem>
        </asp:RadioButtonList>
        <ky:KYButton ID="btnAddExpression" runat="server" CausesValidation="false" Text="加入" OnClick="btnAddExpression_Click" />
        <asp:GridView ID="gvFinalExpression" runat="server" AutoGenerateColumns="false" ShowHeader="false"
            OnRowDataBound="gv_RowDataBound" OnSelectedIndexChanged="gvFinalExpression_SelectedIndexChanged">
            <Columns><asp:BoundField DataField="Expression" /></Columns>
        </asp:GridView>
        <ky:KYButton ID="btnDeleteFinalExpression" runat="server" CausesValidation="false" Text="删除" OnClick="btnDeleteFinalExpression_Click" />
        <div>
            客户群名称 <asp:TextBox ID="txtCustGroup" runat="server"></asp:TextBox>
            <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtCustGroup" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator>
        </div>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <ky:KYButton ID="btnCaculate" runat="server" CausesValidation="false" Text="计算" OnClick="btnCaculate_Click" />
        <ky:KYButton ID="btnDisplay" runat="server" CausesValidation="false" Text="查看客户" OnClick="btnDisplay_Click" />
        <ky:KYButton ID="btnComplete" runat="server" Text="完成" OnClick="btnComplete_Click" />
        <ky:KYButton ID="btnCancel" runat="server" CausesValidation="false" Text="取消" OnClick="btnCancel_Click" />
    </form>
</body>
</html>
