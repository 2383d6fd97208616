<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_FellowTraderInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfOptype" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
        <div id="topEditDiv" runat="server">
            <ky:KYHyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></ky:KYHyperLink>
        </div>
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_No %>" /></td><td><asp:TextBox ID="txtNo" runat="server" ReadOnly="true"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Name %>" /></td>
                <td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
                    <ky:KYRequiredFieldValidator ID="Req2" runat="server" ControlToValidate="txtName" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_MarketArea %>" /></td><td><asp:TextBox ID="txtArea" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:负责人 %>" /></td><td><asp:TextBox ID="txtLeader" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_TargetIndustry %>" /></td><td colspan="3"><asp:TextBox ID="txtOrientedTrade" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Summary %>" /></td><td colspan="3"><asp:TextBox ID="txtIntro" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
        </table>
        <table>
            <tr>
                <td id="tdBtnLink" runat="server">
                    <ky:KYButton ID="btnAddLink" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAddLink_Click" />
                    <ky:KYButton ID="btnDelLink" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelLink_Click" />
                </td>
            </tr>
        </table>
        <ky:KYGridView ID="gvLink" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvLink_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("RIVL_ID") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="RIVL_VALUE" />
                <asp:BoundField DataField="RIVL_TYPE_DESCR" />
            </Columns>
        </ky:KYGridView>
        <table>
            <tr>
                <td id="tdBtnProd" runat="server">
                    <ky:KYButton ID="btnAddProd" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAddProd_Click" />
                    <ky:KYButton ID="btnDelProd" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelProd_Click" />
                </td>
            </tr>
        </table>
        <ky:KYGridView ID="gvProd" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvProd_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("RIVP_ID") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit2" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit2_Click" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lbtnKey" runat="server" Text='<%# Eval("RIVP_NAME") %>' OnClick="lbl_Click"></asp:LinkButton></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="RIVP_CLASS" />
                <asp:BoundField DataField="RIVP_TYPE" />
                <asp:BoundField DataField="RIVP_UNIT" />
                <asp:BoundField DataField="RIVP_PRICE" />
                <asp:CheckBoxField DataField="RIVP_MAIN" />
            </Columns>
        </ky:KYGridView>
        <table>
            <tr>
                <td id="tdBtnPloy" runat="server">
                    <ky:KYButton ID="btnAddPloy" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAddPloy_Click" />
                    <ky:KYButton ID="btnDelPloy" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelPloy_Click" />
                </td>
            </tr>
        </table>
        <ky:KYGridView ID="gvPloy" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvPloy_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("RIVY_ID") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit3" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit3_Click" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lbtnKey" runat="server" Text='<%# Eval("RIVY_TITLE") %>' OnClick="lbtnKey_Click"></asp:LinkButton></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="RIVY_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="RIVY_PLACE" />
                <asp:BoundField DataField="RIVY_PRINCIPAL" />
                <asp:BoundField DataField="RIVY_CLASS" />
                <asp:BoundField DataField="RIVY_TEXT" />
                <asp:BoundField DataField="RIVY_RESULT" />
            </Columns>
        </ky:KYGridView>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
