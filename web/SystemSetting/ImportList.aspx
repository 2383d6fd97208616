<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ImportList" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        var currentID;
        function go(td, url) { currentID = td; document.getElementById("frmContent").src = url; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td id="GeoMenu0" runat="server" onclick="go(this,'ImportItem.aspx')"><%= GetMutillanguage("SystemSetting_CustImport") %></td>
                <td id="GeoMenu1" runat="server" onclick="go(this,'ImportProductInfo.aspx')"><%= GetMutillanguage("SMENUFUNC_MENUTEXT_6237") %></td>
                <td id="GeoMenu2" runat="server" onclick="go(this,'CustExport.aspx')"><%= GetMutillanguage("SMENUFUNC_MENUTEXT_6807") %></td>
                <td id="GeoMenu3" runat="server" onclick="go(this,'ProductExport.aspx')"><%= GetMutillanguage("SMENUFUNC_MENUTEXT_6236") %></td>
            </tr>
        </table>
        <iframe id="frmContent" src="<%= DefaultSrc %>" width="100%" height="600" frameborder="0"></iframe>
    </form>
</body>
</html>
