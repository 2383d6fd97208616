<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_CustomWindowInfo" %>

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
                <td valign="top">
                    <asp:GridView ID="gvTypeList" runat="server" AutoGenerateColumns="false" DataKeyNames="SW_PROG" ShowHeader="false" OnSelectedIndexChanged="gvTypeList_SelectedIndexChanged">
                        <Columns>
                            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lbtnProg" runat="server" CommandName="Select" Text='<%# GetMutillanguage(Eval("UC_PROG_NM").ToString()) %>' /></ItemTemplate></asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                </td>
                <td valign="top">
                    <asp:GridView ID="gvDontShow" runat="server" AutoGenerateColumns="false">
                        <Columns>
                            <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                                <ItemTemplate>
                                    <asp:CheckBox ID="chbItem" runat="server" />
                                    <asp:Label ID="lblProg" runat="server" Text='<%# Eval("SW_PROG") %>' style="display:none" />
                                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("SW_ID") %>' style="display:none" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField><ItemTemplate><asp:Label ID="lblName" runat="server" Text='<%# Eval("SW_NAME") %>' /></ItemTemplate></asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                </td>
                <td valign="middle">
                    <asp:Button ID="btnRight" runat="server" Text="&gt;&gt;" OnClick="btnRight_Click" /><br />
                    <asp:Button ID="btnLeft" runat="server" Text="&lt;&lt;" OnClick="btnLeft_Click" />
                </td>
                <td valign="top">
                    <asp:GridView ID="gvCode" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvCode_RowDataBound">
                        <Columns>
                            <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                                <ItemTemplate>
                                    <asp:CheckBox ID="chbItem" runat="server" />
                                    <asp:Label ID="lblProg" runat="server" Text='<%# Eval("SW_PROG") %>' style="display:none" />
                                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("SW_ID") %>' style="display:none" />
                                    <asp:Label ID="lblDef" runat="server" Text='<%# Eval("SW_DEFAULT") %>' style="display:none" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                            <asp:TemplateField><ItemTemplate><asp:Label ID="lblName" runat="server" Text='<%# Eval("SW_NAME") %>' /></ItemTemplate></asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                </td>
                <td valign="middle">
                    <asp:ImageButton ID="ibtnUp" runat="server" ImageUrl="~/images/up.gif" OnClick="ibtnUp_Click" AlternateText="<%$ Lang:COMMON_Button_MoveUp %>" /><br />
                    <asp:ImageButton ID="ibtnDown" runat="server" ImageUrl="~/images/down.gif" OnClick="ibtnDown_Click" AlternateText="<%$ Lang:COMMON_Button_MoveDown %>" />
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
