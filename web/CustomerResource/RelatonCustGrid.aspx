<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_RelatonCustGrid" %>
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
                        <asp:LinkButton ID="lbtnCustName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustName_Click"></asp:LinkButton>
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CUST_KEY") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblRel" runat="server" Text='<%# Eval("REL") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CUS_PHONE_NO" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <asp:Button ID="btnMoreRevalant" runat="server" Text="<%$ Lang:COMMON_Button_More %>" OnClick="btnMoreRevalant_Click" />
    </form>
</body>
</html>
