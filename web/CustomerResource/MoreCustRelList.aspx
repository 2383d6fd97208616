<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_MoreCustRelList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Relationship %>" /> <asp:DropDownList ID="ddlRelationType" runat="server"></asp:DropDownList>
            <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /> <asp:TextBox ID="txtCustName" runat="server"></asp:TextBox>
            <asp:HiddenField ID="hdnCustKey" runat="server" />
            <asp:Button ID="btnSearchCust" runat="server" Text="..." />
            <asp:Button ID="btnConfirm" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnConfirm_Click" />
        </div>
        <asp:GridView ID="gvMoreCustReleList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvMoreCustReleList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chbSelect" runat="server" />
                        <asp:Label ID="lblCcrKey" runat="server" Text='<%# Eval("CCR_KEY") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CUST_KEY") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblRel" runat="server" Text='<%# Eval("REL") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CCR_REL_TYP_NAME" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnCustName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CCM_NAME" />
                <asp:BoundField DataField="CUS_PHONE_NO" />
                <asp:BoundField DataField="COUNTRY" />
                <asp:BoundField DataField="PROVINCE" />
                <asp:BoundField DataField="CITY" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
    </form>
</body>
</html>
