<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_MoreCustRecordList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvRecordList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvRecordList_RowDataBound" OnSorting="gvRecordList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="RE_KEY" runat="server" Value='<%# Eval("RE_KEY") %>' />
                        <asp:HiddenField ID="RE_FILE_PATH" runat="server" Value='<%# Eval("RE_FILE_PATH") %>' />
                        <asp:HiddenField ID="RE_MULTI_FG" runat="server" Value='<%# Eval("RE_MULTI_FG") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="RE_PHONE">
                    <ItemTemplate><asp:LinkButton ID="lbtnPhone" runat="server" Text='<%# Eval("RE_PHONE") %>'></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RE_CALL_TIME" SortExpression="RE_CALL_TIME" />
                <asp:BoundField DataField="CUS_NM_LINE" SortExpression="CUS_NM_LINE" />
                <asp:BoundField DataField="CCM_NAME" SortExpression="CCM_NAME" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="ShowRadio" runat="server" Text='<%# Eval("RE_TYPE_NAME") %>'></asp:LinkButton>
                        <asp:HyperLink ID="lnkRedio" runat="server" Target="_blank" Text="<%$ Lang:COMMON_LABEL_Recording %>" NavigateUrl='<%# "RecordShow.aspx?re_Key=" + Eval("RE_KEY") %>'></asp:HyperLink>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pageLog" runat="server" OnPageChanged="pageLog_PageChanged"></cc1:AspNetPager>
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDeleteLog_Click" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
