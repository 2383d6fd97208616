<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustEmailInfo" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <script type="text/javascript">
            // 保存前向 AutoCompleteAsyn 查同一客户/联系人 (owner) 在本记录 (key) 以外是否已有此 Email (condition 为 "owner,Email"; checkcustmoreemailexists)：已有则提示 (warning)，不保存
            function CheckEmailExist(key, emailId, warning, addId) {
                var email = document.getElementById(emailId).value.replace(/^\s+|\s+$/g, '');
                var owner = '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["CustKey"] ?? "") %>';
                var xhr = new XMLHttpRequest();
                xhr.open("GET", "../AutoCompleteAsyn.aspx?type=checkcustmoreemailexists&words=" + key + "&condition="
                    + encodeURIComponent(owner + "," + email), false);
                xhr.send(null);
                if (eval(xhr.responseText).value == "1") { alert(warning); return false; }
                return true;
            }
        </script>
        Email <asp:TextBox ID="txtEmail" runat="server"></asp:TextBox>
        <asp:RequiredFieldValidator ID="rdfddress" runat="server" ControlToValidate="txtEmail" ErrorMessage="*" EnableClientScript="false"></asp:RequiredFieldValidator>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:新增 %>" style="display:none" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
