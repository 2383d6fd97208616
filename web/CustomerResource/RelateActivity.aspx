<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_RelateActivity" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvActivity" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvActivity_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:HiddenField ID="hfActCusKey" runat="server" Value='<%# Eval("ACT_CUS_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField></asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkActKey" runat="server" Text='<%# Eval("ACT_KEY") %>' OnClick="lnkActKey_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ACT_SUBJECT" />
                <asp:BoundField DataField="ACT_PLAN_START_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="ACT_CREATE_DT" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <asp:Button ID="btnMoreRevalant" runat="server" Text="<%$ Lang:COMMON_Button_More %>" OnClick="btnMoreRevalant_Click" />
        <asp:Button ID="btnXsel" runat="server" OnClick="btnXsel_Click" style="display:none" />
    </form>
</body>
</html>
