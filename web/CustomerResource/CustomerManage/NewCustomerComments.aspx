<%@ Page Language="C#" AutoEventWireup="true"
    Inherits="CustomerResource_CustomerManage_NewCustomerComments" %>

<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo"
    TagPrefix="uc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_NewCustomerComments %>" /></title>
    <script type="text/javascript">
        if (!parent.opener || parent.opener.closed) {
            window.open("/LoginPage.aspx", "_top");
        }
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <div style="float: left; height: 2px; line-height: 2px; width: 100%">
                &nbsp;</div>
            <table border="0" cellpadding="0" cellspacing="0" class="searchbox_top" width="100%" align="left">
                <tr>
                    <td height="30" align="left">
                        &nbsp;
                    </td>
                </tr>
                <tr>
                    <td align="center">
                        <table border="0" cellpadding="0" cellspacing="0" class="searchbox_top" width="100%"
                            align="left">
                            <tr>
                                <td>
                                    <table cellpadding="2" cellspacing="2" width="98%">
                                        <tr class="InputRow">
                                            <td height="25" style="height: 25px" align="center" width="20%">
                                                <label  class="titlecaption">
                                                    <asp:Label ID="Label2" runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>"></asp:Label>：</label>
                                            </td>
                                            <td width="18%">
                                                <asp:TextBox ID="txtUserId" runat="server" class="forminput" Enabled="false"></asp:TextBox>
                                            </td>
                                            <td align="center">
                                                <label class="titlecaption">
                                                    <asp:Label ID="Label3" runat="server" Text="<%$ Lang:CustomerResource_CreatedTime %>"></asp:Label>：
                                                </label>
                                            </td>
                                            <td>
                                                <asp:TextBox ID="txtUserTime" runat="server" class="forminput" Enabled="false"></asp:TextBox>
                                            </td>
                                        </tr>
                                        <tr class="InputRow">
                                            <td height="25" style="height: 25px" align="center">
                                                <label  class="titlecaption">
                                                    <asp:Label ID="lbComments" runat="server" Text="<%$ Lang:COMMON_Markup_Opinion %>"></asp:Label>：</label>
                                            </td>
                                            <td colspan="3" align="left">
                                                <asp:TextBox ID="txtComments" CssClass="forminput" runat="server" Width="500px" Height="150px"
                                                    TextMode="MultiLine"></asp:TextBox>
                                                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ErrorMessage="<%$ Lang:NewCustomerComments_CommentRequired %>"
                                                    ControlToValidate="txtComments"></asp:RequiredFieldValidator>
                                            </td>
                                        </tr>
                                        <tr>
                                            <td height="30" colspan="5">
                                                <div align="left">
                                                    <uc1:EditInfo ID="eiInfo" runat="server" />
                                                </div>
                                            </td>
                                        </tr>
                                        <tr>
                                            <td height="60" colspan="6" align="center">
                                                <asp:Button CssClass="button" ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
                                                <asp:Button CssClass="button" ID="Button1" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" OnClientClick="window.close();" />
                                            </td>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                        </table>
                    </td>
                </tr>
            </table>
        </div>
    </form>
</body>
</html>
