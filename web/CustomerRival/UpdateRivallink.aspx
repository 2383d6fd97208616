<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerRival_UpdateRivallink" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_Contact %>" /></td>
                <td><asp:DropDownList ID="ddl_Ltype" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_ContactContent %>" /></td>
                <td>
                    <asp:TextBox ID="txt_Lvalue" runat="server" MaxLength="100" />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="txt_Lvalue" ErrorMessage="*" />
                </td>
            </tr>
            <tr>
                <td></td>
                <td><asp:CheckBox ID="chk_default" runat="server" Text="<%$ Lang:默认 %>" /></td>
            </tr>
        </table>
        <asp:Button ID="Button1" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="Button1_Click" />
    </form>
</body>
</html>
