<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_PromotionXsell" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblAddr %>" /></td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:DropDownList ID="ddlContact" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlContact_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:电话 %>" /></td><td><asp:TextBox ID="txtTelephone" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <ky:KYGridView ID="gvXsell" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvXsell_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandArgument='<%# Eval("AXS_XSELL_ID") %>' OnClick="ibtnEdit_Click" />
                        <asp:HiddenField ID="hdfPromotionName" runat="server" Value='<%# Eval("PRO_PROM_NM") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnPromotionName" runat="server" Text='<%# Eval("PRO_PROM_NM") %>' CommandArgument='<%# Eval("PRO_PROM_ID") %>'></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PROD_PROD_CD" />
                <asp:BoundField DataField="PROD_SHORT_DESC" />
                <asp:BoundField DataField="PRO_PROMOTION_DESC" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:DropDownList ID="ddlPromStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPromStatus_SelectedIndexChanged"></asp:DropDownList>
                        <asp:HiddenField ID="hdfPromStatusCD" runat="server" Value='<%# Eval("AXS_STATUS_CD") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:DropDownList ID="ddlRejectReason" runat="server"></asp:DropDownList>
                        <asp:HiddenField ID="hdfRejectReasonCD" runat="server" Value='<%# Eval("AXS_REJ_REASON_CD") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_LiaisonContent %>" /> <asp:TextBox ID="txtCommunicateContent" runat="server" TextMode="MultiLine"></asp:TextBox></div>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
