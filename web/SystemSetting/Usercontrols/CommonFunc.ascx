<%@ Control Language="C#" AutoEventWireup="true" Inherits="SystemSetting_Usercontrols_CommonFunc" %>
<asp:Repeater ID="rptCommonFunc" runat="server" OnItemDataBound="rptCommonFunc_ItemDataBound">
    <ItemTemplate>
        <div>
            <input type="hidden" id="iptHidImg" runat="server" value='<%# Eval("ICOKIND") %>' />
            <input type="hidden" id="iptHidHref" runat="server" value='<%# Eval("HREF") %>' />
            <asp:ImageButton ID="imgShow" runat="server" AlternateText='<%# Eval("MENUTEXT") %>' />
            <asp:HyperLink ID="hlkFuncName" runat="server" Text='<%# Eval("MENUTEXT") %>'></asp:HyperLink>
        </div>
    </ItemTemplate>
</asp:Repeater>
