<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_MoreContactsList" %>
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
                <td id="tdAction" runat="server">
                    <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Contact %>" /> <asp:DropDownList ID="ddlContacts" runat="server"></asp:DropDownList>
                    <asp:Button ID="btnConfirm" runat="server" Text="<%$ Lang:COMMON_Markup_SetAsMainContact %>" OnClick="btnConfirm_Click" />
                    <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
                    <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
                </td>
            </tr>
        </table>
        <asp:GridView ID="gvContactList" runat="server" AutoGenerateColumns="False" Width="100%" OnInit="gvContactList_Init" OnRowDataBound="gvContactList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chbSelect" runat="server" />
                        <asp:Label ID="lblKey" runat="server" Text='<%# Eval("CCM_KEY") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CCM_CUST_KEY") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblIsMaster" runat="server" Text='<%# Eval("CCM_CHIEFLY_FG") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField></asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnName" runat="server" Text='<%# Eval("CCM_NAME") %>' CommandArgument='<%# Eval("CCM_NAME") %>' OnClick="lbtnName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
