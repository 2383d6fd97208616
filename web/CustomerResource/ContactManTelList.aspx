<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ContactManTelList" %>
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
        <asp:GridView ID="gvContactTelList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvContactTelList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:Label ID="lblKey" runat="server" Text='<%# Eval("CMPH_KEY") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CMPH_CUST_KEY") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnTelTypeName" runat="server" Text='<%# Eval("TEL_TYPE_NAME") %>' OnClick="lbtnTelTypeName_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CMPH_PHONE_AREA_CD" />
                <asp:BoundField DataField="CMPH_PHONE_NO" />
                <asp:BoundField DataField="CMPH_PHONE_EXT" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
