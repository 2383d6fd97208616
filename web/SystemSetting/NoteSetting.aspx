<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/SystemSetting/Usercontrols/set.master" Inherits="SystemSetting_NoteSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DataList ID="dlstNote" runat="server" OnItemDataBound="dlstNote_ItemDataBound">
        <ItemTemplate>
            <asp:Label ID="lblClassId" runat="server" Text='<%# Eval("SMS_CLASSID") %>' style="display:none" />
            <asp:Label ID="lblClassName" runat="server" Text='<%# GetMutillanguage(Eval("SMS_CLASSNAME").ToString()) %>' />
            <asp:CheckBox ID="chkIsAware" runat="server" />
        </ItemTemplate>
    </asp:DataList>
    <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" />
</asp:Content>
