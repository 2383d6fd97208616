<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_AddCustPhone" %>

<%@ Register Src="../../Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_ContactMethod %>" /></title>
    <script type="text/javascript">
        if (!parent.opener || parent.opener.closed) {
            window.open("/LoginPage.aspx", "_top");
        }
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" method="post" runat="server">
        <table style="margin-right:15px;">
            <tr class="InputRow">
                <td align="right" style="width: 70px;">
                    <label for="<%=ddlPhoneType.ClientID %>">
                        <span style="color: Red;">*</span><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Type %>" />：</label>
                </td>
                <td>
                    <asp:DropDownList ID="ddlPhoneType" Width="125px" runat="server">
                    </asp:DropDownList>
                    <asp:Label ID="lblType" runat="server"></asp:Label>
                </td>
            </tr>
            <tr class="InputRow">
                <td height="30" align="right" style="width: 70px;">
                    <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Country %>" />：
                </td>
                <td align="left">
                    <asp:DropDownList ID="ddlCountry" runat="server">
                    </asp:DropDownList>
                    +<asp:TextBox ID="txtCountryCode" Enabled="False" Width="40px" Height="15px" runat="server"></asp:TextBox>
                    <asp:Label ID="lblCountry" runat="server"></asp:Label>
                </td>
            </tr>
            <tr class="InputRow">
                <td height="30" align="right" style="width: 70px;">
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_AreaCode %>" />：
                </td>
                <td align="left">
                    <asp:TextBox ID="txtArea" Width="40" Height="15px" runat="server" MaxLength="4"></asp:TextBox>
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtArea"
                        ValidationExpression="\S{1,4}" ErrorMessage="<%$ Lang:AddCustPhone_AreaCodeTooLong %>"></asp:RegularExpressionValidator>
                    <asp:Label ID="lblAreaCode" runat="server"></asp:Label>
                </td>
            </tr>
            <tr class="InputRow">
                <td height="30" align="right" style="width: 70px;">
                    <span style="color: Red;">*</span><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Number %>" />：
                </td>
                <td align="left">
                    <asp:TextBox ID="txtTelphon" Width="125px" Height="15px" runat="server" MaxLength="20"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTelphon"
                        ErrorMessage="<%$ Lang:AddCustPhone_NumberRequired %>"></asp:RequiredFieldValidator>
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtTelphon"
                        ValidationExpression="\S{1,20}" ErrorMessage="<%$ Lang:AddCustPhone_NumberTooLong %>"></asp:RegularExpressionValidator>
                    <asp:Label ID="lblTelephone" runat="server"></asp:Label>
                </td>
            </tr>
            <tr class="InputRow">
                <td height="30" align="right" style="width: 70px;">
                    <asp:Label ID="lblSmsService" Text="<%$ Lang:COMMON_Markup_SMSFunction %>" runat="server"></asp:Label>
                </td>
                <td align="left">
                    <asp:CheckBox ID="chbSMSService" runat="server" CssClass="checkbox" />
                </td>
            </tr>
            <tr class="InputRow" id="trExt" runat="server">
                <td height="30" align="right" style="width: 70px;">
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExtNo %>" />：
                </td>
                <td align="left">
                    <asp:TextBox ID="txtPhoneExt" Width="130px" Height="15px" runat="server"></asp:TextBox>
                    <asp:Label ID="lblTelephoneExt" runat="server"></asp:Label>
                </td>
            </tr>
            <tr class="InputRow">
                <td height="30" align="right" style="width: 70px;">
                    <asp:Label ID="lblAddToPublic" Text="<%$ Lang:FlowAudit_FlowRemark %>" runat="server"></asp:Label>
                </td>
                <td align="left">
                    <asp:CheckBox ID="cbAddPublic" runat="server" Text="<%$ Lang:COMMON_Markup_ListInPublicPhoneBook %>" />
                </td>
            </tr>
            <tr class="InputRow">
                <td height="30" colspan="2">
                    <uc1:EditInfo ID="eiPhone" runat="server" />
                </td>
            </tr>
            <tr>
                <td height="60" align="center" colspan="2">
                    <asp:Button ID="btnSave" CssClass="button" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
                    <asp:Button ID="btnCancel" CssClass="button" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" OnClientClick="window.close();" />
                        
                    <asp:Button ID="btnFillContact" CssClass="button" runat="server" Style="display: none;" Text="<%$ Lang:COMMON_Button_Close %>" />
                </td>
            </tr>
            <tr>
                <td align="center" colspan="2">
                    <asp:Label ID="lblMsg" Font-Size="12px" runat="server"></asp:Label>
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
