<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/SystemSetting/Usercontrols/set.master" Inherits="SystemSetting_SysBaseSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Amount %>" /></td><td><asp:TextBox ID="txtMoney" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_6120 %>" /></td><td><asp:CheckBox ID="ckOrderCheck" runat="server" />
            <asp:RadioButtonList ID="rblOrderCheck" runat="server" Visible="false"><asp:ListItem Value="Y" /><asp:ListItem Value="N" /></asp:RadioButtonList></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OrderApproval %>" /></td><td><asp:CheckBox ID="ckOrderAgree" runat="server" />
            <asp:RadioButtonList ID="rblOrderAgree" runat="server" Visible="false"><asp:ListItem Value="Y" /><asp:ListItem Value="N" /></asp:RadioButtonList></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuotationCheck %>" /></td><td><asp:CheckBox ID="ckPriceCheck" runat="server" />
            <asp:RadioButtonList ID="rblPriceCheck" runat="server" Visible="false"><asp:ListItem Value="Y" /><asp:ListItem Value="N" /></asp:RadioButtonList></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuotationApproval %>" /></td><td><asp:CheckBox ID="ckPriceAgree" runat="server" />
            <asp:RadioButtonList ID="rblPriceAgree" runat="server" Visible="false"><asp:ListItem Value="Y" /><asp:ListItem Value="N" /></asp:RadioButtonList></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:Check %>" /></td><td><asp:CheckBox ID="ckCheck" runat="server" AutoPostBack="true" OnCheckedChanged="ckCheck_CheckedChanged" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:审批 %>" /></td><td><asp:CheckBox ID="ckAudi" runat="server" AutoPostBack="true" OnCheckedChanged="ckAudi_CheckedChanged" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OrderCompletionFlag %>" /></td><td><asp:DropDownList ID="ddlOrderFinishFlag" runat="server">
            <asp:ListItem Text="<%$ Lang:FlowAudit_ToAudit %>" Value="1" /><asp:ListItem Text="<%$ Lang:审批 %>" Value="2" /><asp:ListItem Text="<%$ Lang:COMMON_List_ContractEffective %>" Value="3" /></asp:DropDownList></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_OrderEffectiveFlag %>" /></td><td><asp:DropDownList ID="ddlOrderEffFlag" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnUpate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" />
</asp:Content>
