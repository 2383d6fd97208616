<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_DictionaryList" %>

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
                <td valign="top"><asp:TreeView ID="tvDictList" runat="server" OnTreeNodeExpanded="tvDictList_TreeNodeExpanded" OnSelectedNodeChanged="tvDictList_SelectedNodeChanged" /></td>
                <td valign="top">
                    <asp:Button ID="btnNew_Up" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnNew_Click" />
                    <asp:Button ID="btnDelete_Up" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
                    <asp:ImageButton ID="ibtnUp" runat="server" ImageUrl="~/images/up.gif" OnClick="ibtnUp_Click" AlternateText="<%$ Lang:COMMON_Button_MoveUp %>" />
                    <asp:ImageButton ID="ibtnDown" runat="server" ImageUrl="~/images/down.gif" OnClick="ibtnDown_Click" AlternateText="<%$ Lang:COMMON_Button_MoveDown %>" />
                    <asp:GridView ID="gvDictDetail" runat="server" AutoGenerateColumns="false" OnInit="gvDictDetail_Init" OnRowDataBound="gvDictDetail_RowDataBound">
                        <Columns>
                            <asp:TemplateField HeaderText="<%$ Lang:Cust_Import_Import_Operate %>">
                                <ItemTemplate>
                                    <asp:CheckBox ID="ckbSelect" runat="server" />
                                    <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" OnClick="ibtnEdit_Click" AlternateText="<%$ Lang:COMMON_Button_Edit %>" />
                                    <asp:Label ID="lblTypeID" runat="server" Text='<%# Eval("CDE_INT_TYP_CD") %>' style="display:none" />
                                    <asp:Label ID="lblCodeID" runat="server" Text='<%# Eval("CDE_CODE") %>' style="display:none" />
                                    <asp:Label ID="lblOldDesc" runat="server" Text='<%# Eval("CDE_CODE_DESCR") %>' style="display:none" />
                                    <asp:Label ID="lblStateID" runat="server" Text='<%# Eval("CDE_STAT_CD") %>' style="display:none" />
                                </ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                    <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnNew_Click" />
                    <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
