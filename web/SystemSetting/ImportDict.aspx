<%@ Page Language="C#" AutoEventWireup="true" Inherits="ImportDict" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div><%= GetMutillanguage("Cust_Import_Label_Dict") %></div>
        <table>
            <tr><td><%= GetMutillanguage("Cust_Import_Col_CUS_TYP_CD") %></td><td><%= bindDict("CUS_TYP_CD") %></td></tr>
            <tr><td><%= GetMutillanguage("Cust_Import_Col_CUS_ORIGIN_CD") %></td><td><%= bindDictCUS_ORIGIN_CD("CUS_ORIGIN_CD") %></td></tr>
            <tr><td><%= GetMutillanguage("Cust_Import_Col_CUS_STAT_CD") %></td><td><%= bindDict("CUS_STAT_CD") %></td></tr>
        </table>
        <ky:KYButton ID="KYbtnNext" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
