<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/SystemSetting/Usercontrols/set.master" Inherits="SystemSetting_AwareSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DataList ID="DlAwareSetting" runat="server" OnItemDataBound="DlAwareSetting_ItemDataBound">
        <ItemTemplate>
            <asp:Label ID="awareTypeId" runat="server" Text='<%# Eval("SR_TYPE") %>' style="display:none" />
            <asp:Label ID="lbsrfg" runat="server" Text='<%# Eval("SR_FG") %>' style="display:none" />
            <asp:Label ID="lbSRPERIODCALLY" runat="server" Text='<%# Eval("SR_PERIODCALLY") %>' style="display:none" />
            <asp:Label ID="lblAwareName" runat="server" Text='<%# GetAwareNameByTypeId(Eval("SR_TYPE")) %>' />
            <asp:CheckBox ID="ckIsAware" runat="server" AutoPostBack="true" OnCheckedChanged="ckIsAware_CheckedChanged" />
            <asp:RadioButtonList ID="rblIsAware" runat="server" Visible="false" AutoPostBack="true" OnSelectedIndexChanged="rblIsAware_SelectedIndexChanged"><asp:ListItem Value="1" /><asp:ListItem Value="0" /></asp:RadioButtonList>
            <asp:TextBox ID="txtPreDay" runat="server" Text='<%# Eval("SR_BEF_DAY") %>' />
            <asp:CheckBox ID="ckIsPeriod" runat="server" />
            <asp:RadioButtonList ID="rblIsPeriod" runat="server" Visible="false"><asp:ListItem Value="1" /><asp:ListItem Value="0" /></asp:RadioButtonList>
        </ItemTemplate>
    </asp:DataList>
    <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" />
</asp:Content>
