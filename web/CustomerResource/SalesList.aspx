<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_SalesList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript">
        // 负责人加入或删除后，把客户现在的负责人 (names) 填回打开此窗口的客户编辑页 (EditCustInfo 的 txtEscOwner)
        function SetEscOwners(names) {
            var opener = window.dialogArguments || parent.dialogArguments;
            opener.document.getElementById('txtEscOwner').value = names;
        }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table id="tbAssign" runat="server">
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_RelationMgr %>" /></td><td><asp:TextBox ID="txtEscOwnerName" runat="server"></asp:TextBox><asp:HiddenField ID="hdnEmpNo" runat="server" /> <asp:Button ID="btnSearchEmp" runat="server" Text="..." /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_SalesRelation %>" /></td><td><asp:DropDownList ID="ddlRelationType" runat="server"></asp:DropDownList></td>
                <td><asp:Button ID="btnConfirm" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnConfirm_Click" /></td>
            </tr>
        </table>
        <asp:GridView ID="gvMoreCustSalesList" runat="server" AutoGenerateColumns="False" Width="100%">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chbSelect" runat="server" />
                        <asp:Label ID="lblCustKey" runat="server" style="display:none" Text='<%# Eval("CER_CUST_KEY") %>' />
                        <asp:Label ID="lblSalesType" runat="server" style="display:none" Text='<%# Eval("CER_REL_CD") %>' />
                        <asp:Label ID="lblSalesEmpID" runat="server" style="display:none" Text='<%# Eval("CER_EMP_NO") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CER_EMP_NO" />
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="Lblsalesempname" runat="server" Text='<%# Eval("CER_EMP_NAME") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><%# UIHelper.GetCodeDescrByID("CER_REL_CD", Eval("CER_REL_CD").ToString()) %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </form>
</body>
</html>
