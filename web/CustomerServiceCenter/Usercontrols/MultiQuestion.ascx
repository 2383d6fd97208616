<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Usercontrols_MultiQuestion" %>
<asp:Panel ID="gptQue" runat="server" GroupingText="<%$ Lang:COMMON_Markup_SingleChoice %>">
    <table>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_NO. %>" /></td><td><asp:TextBox ID="txtNo" runat="server" /></td></tr>
        <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemContent %>" /></td><td><asp:TextBox ID="txtQuestion" runat="server" TextMode="MultiLine" /></td></tr>
        <tr>
            <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RequiredAnswer %>" /></td>
            <td>
                <asp:RadioButtonList ID="radlMust" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="0" Text="<%$ Lang:是 %>" Selected="True" />
                    <asp:ListItem Value="1" Text="<%$ Lang:否 %>" />
                </asp:RadioButtonList>
            </td>
        </tr>
    </table>
</asp:Panel>
<asp:Panel ID="gptItem" runat="server" GroupingText="<%$ Lang:COMMON_Markup_SingleChoiceOptions %>">
    <asp:GridView ID="gvItem" runat="server" AutoGenerateColumns="false" DataKeyNames="InvQustItemId"
        OnRowDataBound="gvItem_RowDataBound" OnRowEditing="gvItem_RowEditing" OnRowCancelingEdit="gvItem_RowCancelingEdit"
        OnRowUpdating="gvItem_RowUpdating" OnRowDeleting="gvItem_RowDeleting" OnRowDeleted="gvItem_RowDeleted">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="chkItem" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_Options %>" DataField="InvQustItemText" />
            <asp:CommandField ButtonType="Image" ShowEditButton="true" EditImageUrl="~/Images/edit.png" UpdateImageUrl="~/Images/save.gif" CancelImageUrl="~/Images/cancel.gif" EditText="<%$ Lang:COMMON_Button_Edit %>" UpdateText="<%$ Lang:COMMON_Button_Save %>" CancelText="<%$ Lang:COMMON_Button_Cancel %>" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:ImageButton ID="imgBtnDel" runat="server" ImageUrl="~/Images/delete.gif" AlternateText="<%$ Lang:删除 %>" OnClick="imgBtnDel_Click" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
</asp:Panel>
