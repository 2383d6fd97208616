<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_RecordGrid" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvRecordList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvRecordList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnPhone" runat="server" Text='<%# Eval("RE_PHONE") %>' OnClick="lbtnCustName_Click"></asp:LinkButton>
                        <asp:HiddenField ID="RE_KEY" runat="server" Value='<%# Eval("RE_KEY") %>' />
                        <asp:HiddenField ID="RE_FILE_PATH" runat="server" Value='<%# Eval("RE_FILE_PATH") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:HiddenField ID="hfCallType" runat="server" Value='<%# Eval("CallType") %>' />
                        <asp:Label ID="lblCallType" runat="server"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RE_CALL_TIME" />
                <asp:BoundField DataField="Re_link_name" />
                <asp:TemplateField>
                    <ItemTemplate><asp:HyperLink ID="lnkRedio" runat="server" Target="_blank" Text="<%$ Lang:COMMON_LABEL_Recording %>" NavigateUrl='<%# "RecordShow.aspx?re_Key=" + Eval("RE_KEY") %>'></asp:HyperLink></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnMoreRecord" runat="server" Text="<%$ Lang:COMMON_Button_More %>" />
        <asp:Button ID="btnMoreRevalant" runat="server" OnClick="btnMoreRevalant_Click" style="display:none" />
    </form>
</body>
</html>
