<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_SystemDictionary" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/PageFunctions.js") %>'></script>
<script type="text/javascript">var PageTexts = { confirm: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Confirm") %>', warn: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Warn") %>' };</script>
<table>
    <tr>
        <td valign="top">
            <asp:Panel ID="pnlModel" runat="server">
                <asp:GridView ID="gvTypeList" runat="server" AutoGenerateColumns="false" DataKeyNames="CDE_INT_TYP_CD"
                    OnSelectedIndexChanged="gvTypeList_SelectedIndexChanged">
                    <Columns>
                        <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_Category %>">
                            <ItemTemplate>
                                <asp:LinkButton ID="lbtnType" runat="server" CommandName="Select" Text='<%# Eval("CDE_CAPTION") %>'></asp:LinkButton>
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </asp:Panel>
        </td>
        <td valign="top">
            <asp:Panel ID="pnlItemView" runat="server" Visible="false">
                <asp:GridView ID="gdvCode" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnPageIndexChanging="gdvCode_PageIndexChanging" OnSelectedIndexChanged="gdvCode_SelectedIndexChanged"
                    OnRowDataBound="gdvCode_RowDataBound">
                    <PagerSettings Visible="false" />
                    <Columns>
                        <asp:TemplateField>
                            <HeaderTemplate>
                                <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="chkSelectAll_CheckedChanged" />
                            </HeaderTemplate>
                            <ItemTemplate>
                                <asp:CheckBox ID="chkSelect" runat="server" />
                                <asp:Label ID="lblTypeID" runat="server" Text='<%# Eval("CDE_INT_TYP_CD") %>' Visible="false"></asp:Label>
                                <asp:Label ID="lblCodeID" runat="server" Text='<%# Eval("CDE_CODE") %>' Visible="false"></asp:Label>
                                <asp:Label ID="lblStateID" runat="server" Text='<%# Eval("CDE_STAT_CD") %>' Visible="false"></asp:Label>
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" runat="server" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:ImageButton ID="iibtnSave" ImageUrl="~/Images/save.gif" runat="server" AlternateText="<%$ Lang:COMMON_Button_Save %>" OnClick="iibtnSave_Click" />
                                <asp:ImageButton ID="ibtnCancel" ImageUrl="~/Images/cancel.gif" runat="server" AlternateText="<%$ Lang:COMMON_Button_Cancel %>" OnClick="ibtnCancel_Click" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:LinkButton ID="lbtnDescr" runat="server" CommandName="Select" Text='<%# Eval("CDE_CODE_DESCR") %>'></asp:LinkButton>
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtDescription" runat="server" Text='<%# Eval("CDE_CODE_DESCR") %>'></asp:TextBox>
                                <asp:Label ID="lblCodeID1" runat="server" Text='<%# Eval("CDE_CODE") %>' Visible="false"></asp:Label>
                                <asp:Label ID="lblOldDesc1" runat="server" Text='<%# Eval("CDE_CODE_DESCR") %>' Visible="false"></asp:Label>
                                <asp:LinkButton ID="lbtnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="lbtnSave_Click"></asp:LinkButton>
                                <asp:LinkButton ID="lbtnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="lbtnCancel_Click"></asp:LinkButton>
                            </EditItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <cc1:AspNetPager ID="pagerItem" runat="server" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged"></cc1:AspNetPager>
                <asp:HiddenField ID="Hidden" runat="server" />
                <asp:ImageButton ID="ibtnUp" ImageUrl="~/images/up.gif" runat="server" AlternateText="<%$ Lang:COMMON_Button_MoveUp %>" OnClick="ibtnUp_Click" />
                <asp:ImageButton ID="ibtnDown" ImageUrl="~/images/down.gif" runat="server" AlternateText="<%$ Lang:COMMON_Button_MoveDown %>" OnClick="ibtnDown_Click" />
                <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnAdd_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
            </asp:Panel>
        </td>
    </tr>
</table>
