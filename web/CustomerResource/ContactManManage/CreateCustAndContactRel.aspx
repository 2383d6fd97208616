<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerRelation_CreateCustAndContactRel" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/ModalReturn.js"></script>
    <script type="text/javascript">
        // 客户的 … (hrefSearchCust)：客户选择页 (SelectCustomer_sub) 带回 客户编号|客户名称，填入两个文本框
        function selectCustomer(custNumId, custNameId) {
            var returnValue = window.showModalDialog('../../ModalDialogFrame.aspx?title=COMMON_LABEL_CUST_SELECT&linkPath=CustomerResource/SelectCustomer_sub.aspx&SearchType=single&isUpdate=y', window, 'scroll:0;dialogWidth:857px;dialogHeight:614px;');
            return GetReturnVal(custNumId + '|' + custNameId, returnValue);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td>
                    <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustNo %>" /><asp:TextBox ID="txtCustNum" runat="server"></asp:TextBox>
                    <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /><asp:TextBox ID="txtCustName" runat="server"></asp:TextBox>
                    <a id="hrefSearchCust" runat="server" href="#">...</a>
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:部门 %>" /><asp:TextBox ID="txtDepart" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Post %>" /><asp:TextBox ID="txtZhiWu" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Superior %>" /><asp:TextBox ID="txtLeader" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td>
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_MainContact %>" /><asp:RadioButtonList ID="radIsMain" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="1" Text="<%$ Lang:是 %>" />
                        <asp:ListItem Value="0" Selected="True" Text="<%$ Lang:否 %>" />
                    </asp:RadioButtonList>
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="Button1" Text="<%$ Lang:COMMON_Button_Save %>" runat="server" OnClick="Button1_Click" />
        <asp:Button ID="btnRefresh" Text="<%$ Lang:COMMON_Button_Close %>" runat="server" />
        <asp:ImageButton ID="btnSave" AlternateText="<%$ Lang:COMMON_Button_Save %>" ImageUrl="~/Images/save.gif" runat="server" OnClick="btnSave_Click" />
        <asp:ImageButton ID="ImageButton1" AlternateText="<%$ Lang:COMMON_Button_Cancel %>" ImageUrl="~/Images/cancel.gif" runat="server" OnClick="ImageButton1_Click" />
    </form>
</body>
</html>
