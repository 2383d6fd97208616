<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerRelation_AddCustomerContact" %>
<%@ Register Src="~/CustomerRelation/ContactManComments.ascx" TagName="ContactManComments" TagPrefix="uc1" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">
        function ConfirmMessage() {
            window.close();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlControls" runat="server">
            <table>
                <tr>
                    <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_No %>" /><asp:TextBox ID="txtContactKey" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustNo %>" /><asp:TextBox ID="txtCustId" runat="server"></asp:TextBox></td>
                    <td><asp:Label ID="labMainLinkMan" runat="server"></asp:Label></td>
                </tr>
                <tr>
                    <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ContactName %>" /><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Nickname %>" /><asp:TextBox ID="txtNickName" runat="server"></asp:TextBox></td>
                    <td>
                        <asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_14 %>" /><asp:RadioButtonList ID="rblSex" runat="server" RepeatDirection="Horizontal">
                            <asp:ListItem Value="1" Selected="True" Text="<%$ Lang:男 %>" />
                            <asp:ListItem Value="0" Text="<%$ Lang:女 %>" />
                        </asp:RadioButtonList>
                    </td>
                </tr>
                <tr>
                    <td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_2 %>" /><asp:DropDownList ID="drpDecisionLevel" runat="server"></asp:DropDownList></td>
                    <td><asp:CheckBox ID="chkMasterLink" Text="<%$ Lang:COMMON_Markup_MainContact %>" runat="server" /></td>
                    <td><asp:CheckBox ID="cbxSMSService" Text="<%$ Lang:COMMON_Markup_AcceptsSMS %>" runat="server" /></td>
                </tr>
                <tr>
                    <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_AreaCode %>" /><asp:TextBox ID="txtPhoneAreaId" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ContactTel %>" /><asp:TextBox ID="txtCompanyPhone" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ExtNo %>" /><asp:TextBox ID="txtPhoneExt" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_EMAIL %>" /><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_HomeUrl %>" /><asp:TextBox ID="txtHomepage" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QQ %>" /><asp:TextBox ID="txtQQ" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_MSN %>" /><asp:TextBox ID="txtMSN" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_Birthday %>" /><asp:TextBox ID="txtBirthday" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_LABEL_MaritalStatus %>" /><asp:DropDownList ID="drpMarried" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Education %>" /><asp:DropDownList ID="drpDegree" runat="server"></asp:DropDownList></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Health %>" /><asp:DropDownList ID="drpHealthState" runat="server"></asp:DropDownList></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:DOCUMENT_FILEDESCR %>" /><asp:TextBox ID="txtHealthDesc" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Occupation %>" /><asp:TextBox ID="txtOccup" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Address %>" /><asp:TextBox ID="txtAddr" runat="server"></asp:TextBox></td>
                    <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Remark %>" /><asp:TextBox ID="txtRemark" runat="server"></asp:TextBox></td>
                </tr>
            </table>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_HobbyLife %>" /><asp:CheckBoxList ID="clstLife" runat="server" RepeatDirection="Horizontal"></asp:CheckBoxList>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_HobbyCulture %>" /><asp:CheckBoxList ID="clstCulture" runat="server" RepeatDirection="Horizontal"></asp:CheckBoxList>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_HobbyLeisure %>" /><asp:CheckBoxList ID="clstRelax" runat="server" RepeatDirection="Horizontal"></asp:CheckBoxList>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_HobbySports %>" /><asp:CheckBoxList ID="clstSport" runat="server" RepeatDirection="Horizontal"></asp:CheckBoxList>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_HobbyOther %>" /><asp:CheckBoxList ID="clstLoveOther" runat="server" RepeatDirection="Horizontal"></asp:CheckBoxList>
        </asp:Panel>
        <asp:Label ID="labCreateDate" runat="server" Visible="false"></asp:Label>
        <uc1:ContactManComments ID="ContactManComments1" runat="server" />
        <uc1:EditInfo ID="eiInfo" runat="server" />
        <asp:Button ID="btnSave" Text="<%$ Lang:COMMON_Button_Save %>" runat="server" OnClick="btnSave_Click" />
        <asp:Button ID="btnUpdate" Text="<%$ Lang:修改 %>" runat="server" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnCancel" Text="<%$ Lang:COMMON_Button_Cancel %>" runat="server" OnClick="btnCancel_Click" />
        <asp:Button ID="btnReturn" Text="<%$ Lang:COMMON_Button_Return %>" runat="server" />
    </form>
</body>
</html>
