<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SetCommonFunc" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function RefreshLeftWind(n) { if (window.parent && window.parent.frames['left']) window.parent.frames['left'].location.reload(); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr>
            <td valign="top">
                <asp:GridView ID="gvUnsettingMenu" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" DataKeyNames="MENUCODE,PTCODE" OnRowDataBound="gvShutCutMenu_RowDataBound">
                    <PagerSettings Visible="false" />
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:CheckBox ID="cbItem" runat="server" />
                                <asp:Label ID="lblMenuCode" runat="server" Text='<%# Eval("MENUCODE") %>' style="display:none" />
                                <asp:Label ID="lblPtCode" runat="server" Text='<%# Eval("PTCODE") %>' style="display:none" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="MENUTEXT" HeaderText="<%$ Lang:SystemSetting_Function %>" />
                    </Columns>
                </asp:GridView>
                <cc1:AspNetPager ID="anpUnsetShortCutMenu" runat="server" ShowCustomInfo="true" OnPageChanged="anpUnsetShortCutMenu_PageChanged" />
            </td>
            <td>
                <asp:Button ID="btnSetShutCutMenu" runat="server" Text="&gt;&gt;" OnClick="btnSetShutCutMenu_Click" /><br />
                <asp:Button ID="btnUnsetShutCutMenu" runat="server" Text="&lt;&lt;" OnClick="btnUnsetShutCutMenu_Click" />
            </td>
            <td valign="top">
                <asp:GridView ID="gvShutCutMenu" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" DataKeyNames="MENUCODE,PTCODE" OnRowDataBound="gvShutCutMenu_RowDataBound" OnSelectedIndexChanged="gvShutCutMenu_SelectedIndexChanged">
                    <PagerSettings Visible="false" />
                    <SelectedRowStyle BackColor="#C0D8F0" />
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:CheckBox ID="cbItemTwo" runat="server" />
                                <asp:Label ID="lblMenuCode" runat="server" Text='<%# Eval("MENUCODE") %>' style="display:none" />
                                <asp:Label ID="lblPtCode" runat="server" Text='<%# Eval("PTCODE") %>' style="display:none" />
                                <asp:Label ID="lblmenuSqe" runat="server" Text='<%# Eval("MENUSQE") %>' style="display:none" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="MENUTEXT" HeaderText="<%$ Lang:SystemSetting_Function %>" />
                        <asp:CommandField ShowSelectButton="true" Visible="false" />
                    </Columns>
                </asp:GridView>
                <cc1:AspNetPager ID="anpShorCutMenu" runat="server" ShowCustomInfo="true" OnPageChanged="anpShorCutMenu_PageChanged" />
            </td>
            <td>
                <asp:ImageButton ID="ibtnUp" runat="server" ImageUrl="~/Images/up.gif" OnClick="ibtnUp_Click" AlternateText="<%$ Lang:COMMON_Button_MoveUp %>" /><br />
                <asp:ImageButton ID="ibtnDown" runat="server" ImageUrl="~/Images/down.gif" OnClick="ibtnDown_Click" AlternateText="<%$ Lang:COMMON_Button_MoveDown %>" />
            </td>
        </tr>
    </table>
    </form>
</body>
</html>
