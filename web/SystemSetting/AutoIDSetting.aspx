<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/SystemSetting/Usercontrols/set.master" Inherits="SystemSetting_AutoIDSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DataList ID="DLAutoIDSetting" runat="server" OnItemDataBound="DLAutoIDSetting_ItemDataBound">
        <ItemTemplate>
            <asp:Label ID="lbClass" runat="server" Text='<%# Eval("SAI_CLASS") %>' />
            <asp:Label ID="lbType" runat="server" Text='<%# Eval("SAI_TYPE") %>' style="display:none" />
            <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Prefix %>" /> <asp:TextBox ID="txtPreFix" runat="server" Text='<%# Eval("SAI_PRE") %>' />
            <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_StartValue %>" /> <asp:TextBox ID="txtBegin" runat="server" Text='<%# Eval("SAI_SINCE") %>' />
            <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_GlideNumBitDigit %>" /> <asp:TextBox ID="txtMaxLen" runat="server" Text='<%# Eval("SAI_LONG") %>' />
        </ItemTemplate>
    </asp:DataList>
    <asp:Label ID="lblMsg" runat="server" />
    <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" />
</asp:Content>
