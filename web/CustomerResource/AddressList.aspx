<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_AddressList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:GridView ID="gvAddressList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvAddressList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:Label ID="lblKey" runat="server" Text='<%# Eval("CA_KEY") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CA_CUST_KEY") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CA_ADDR_TYP_NAME" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CA_ADDR_LINE") %>' OnClick="lbtnCustomerName_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CA_ADDR_ZIP_CD" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
