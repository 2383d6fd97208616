<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_RelationCustEmail" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvRelation" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvRelation_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkSubject" runat="server" Text='<%# Eval("Email_Subject") %>' OnClick="lbtnCustName_Click"></asp:LinkButton>
                        <asp:HiddenField ID="hfEmailKey" runat="server" Value='<%# Eval("Email_Key") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Email_From" />
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblToEmails" runat="server"></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmailEmpName" />
                <asp:BoundField DataField="Email_Create_DT" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnMoreRevalant" runat="server" Text="<%$ Lang:COMMON_Button_More %>" OnClick="btnMoreRevalant_Click" />
    </form>
</body>
</html>
