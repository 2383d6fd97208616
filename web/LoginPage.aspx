<%@ Page Language="C#" AutoEventWireup="true" Inherits="LoginPage" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function showHide(obj) {
            var o = document.getElementById('oOption');
            o.style.display = (o.style.display == 'block') ? 'none' : 'block';
        }
        function selectMover() { }
        function selectMout() { }
        function selectClick() {
            var item = window.event ? window.event.srcElement : null;
            while (item && !item.getAttribute('value')) item = item.parentNode;
            if (!item) return;
            document.getElementById('<%= hdfCurrentLangKey.ClientID %>').value = item.getAttribute('value');
            document.getElementById('oCurrentValue').firstChild.innerHTML = item.innerHTML;
            document.getElementById('oOption').style.display = 'none';
        }
        function RefreshCode() {
            document.getElementById('imgCode').src = 'Validate.aspx?t=' + new Date().getTime();
            return false;
        }
    </script>
    <script type="text/javascript" src="js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <img id="imgTitle" runat="server" alt="" />
            <img id="imgTitleSort" runat="server" alt="" />
            <asp:Image ID="hidImg" runat="server" />
            <asp:Label ID="lblVersion" runat="server"></asp:Label>
            <asp:Label ID="lblCompanyInfo" runat="server"></asp:Label>
        </div>
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_UserID %>" /></td>
                <td>
                    <asp:TextBox ID="txtUser" runat="server" MaxLength="20"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUser" Display="Dynamic"></asp:RequiredFieldValidator>
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Password %>" /></td>
                <td>
                    <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" Display="Dynamic"></asp:RequiredFieldValidator>
                </td>
            </tr>
            <tr id="trCode">
                <td>
                    <asp:Label ID="lb1Vallidate" runat="server"></asp:Label>
                    <input id="txtCode" runat="server" type="text" maxlength="4" />
                    <img id="imgCode" src="Validate.aspx" alt="" />
                    <a id="HfRefresh" runat="server" href="#" onclick="return RefreshCode();"></a>
                    <asp:RequiredFieldValidator ID="reqCode" runat="server" ControlToValidate="txtCode" Display="Dynamic"></asp:RequiredFieldValidator>
                    <script type="text/javascript">
                        // the server checks the code only when ValidateCtrl is on: else its row and validator are off too
                        if (ValidateCtrl != 'on') {
                            document.getElementById('trCode').style.display = 'none';
                            document.getElementById('<%= reqCode.ClientID %>').enabled = 'False';
                        }
                    </script>
                </td>
            </tr>
            <tr>
                <td>
                    <asp:Label ID="lblSelectLan" runat="server"></asp:Label>
                    <div id="drpParent" runat="server"></div>
                    <asp:HiddenField ID="hdfCurrentLangKey" runat="server" />
                </td>
            </tr>
            <tr>
                <td>
                    <asp:Button ID="btnLogin" runat="server" OnClick="btnLogin_Click" />
                    <asp:Button ID="btnKeyLogin" runat="server" OnClick="btnKeyLogin_Click" CausesValidation="false" style="display:none" />
                </td>
            </tr>
            <tr>
                <td>
                    <asp:Label ID="lblMsg" runat="server" ForeColor="Red"></asp:Label>
                    <asp:Label ID="lblBrowser" runat="server"></asp:Label>
                </td>
            </tr>
        </table>
        <div>
            <asp:Literal ID="litContactInfo" runat="server"></asp:Literal>
        </div>
    </form>
</body>
</html>
