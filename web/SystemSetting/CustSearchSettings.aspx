<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_CustSearchSettings" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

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
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_CustNameMinLength %>" /></td><td><asp:TextBox ID="txtCustNameLength" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_PhoneMinLength %>" /></td><td><asp:TextBox ID="txtPhoneLength" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_ContactMinLength %>" /></td><td><asp:TextBox ID="txtContactLength" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnUpdate_Click" />
            <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Enabled="false" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" OnClick="btnCancel_Click" />
        </div>
        <table>
            <tr id="trAdd" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:Knowledge_Keyword %>" /></td><td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
                    <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnNew_Click" /></td>
            </tr>
        </table>
        <asp:GridView ID="gvActivity" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true"
            OnRowDataBound="gvActivity_RowDataBound" OnSorting="gvActivity_Sorting" OnRowEditing="gvActivity_RowEditing"
            OnRowUpdating="gvActivity_RowUpdating" OnRowCancelingEdit="gvActivity_RowCancelingEdit">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfCniaKey" runat="server" Value='<%# Eval("CNIA_KEY") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:HiddenField ID="hfCniaKey" runat="server" Value='<%# Eval("CNIA_KEY") %>' />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" CommandName="Edit" />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:LinkButton ID="lbtnSave" runat="server" CommandName="Update" Text="<%$ Lang:COMMON_Button_Save %>"></asp:LinkButton>
                        <asp:LinkButton ID="lbtnCancel" runat="server" CommandName="Cancel" Text="<%$ Lang:COMMON_Button_Cancel %>"></asp:LinkButton>
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_HeaderText_RuningNumbers %>">
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CNIA_NAME_KEY">
                    <ItemTemplate><%# Eval("CNIA_NAME_KEY") %></ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtEditName" runat="server" Text='<%# Eval("CNIA_NAME_KEY") %>'></asp:TextBox>
                    </EditItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pageItem" runat="server" ShowCustomInfo="true" OnPageChanged="pageUser_PageChanged"></cc1:AspNetPager>
        <div>
            <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <table>
            <tr id="trRemark" runat="server">
                <td><asp:Button ID="btnReset" runat="server" Text="<%$ Lang:COMMON_Markup_ResetKeywords %>" OnClick="btnReset_Click" />
                    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label></td>
            </tr>
        </table>
    </form>
</body>
</html>
