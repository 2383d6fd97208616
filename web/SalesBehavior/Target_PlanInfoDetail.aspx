<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Target_PlanInfoDetail" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><ky:KYlabel ID="lblemployee" runat="server" Lankey="SalesBehavior_lblemployee" /></td>
                <td><asp:TextBox ID="txtemployee" runat="server" /></td>
                <td><ky:KYlabel ID="lblTaskType" runat="server" Lankey="SalesBehavior_TaskType" /></td>
                <td><asp:DropDownList ID="drpTaskType" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblStart" runat="server" Lankey="SalesBehavior_START_DATE" /></td>
                <td><asp:TextBox ID="txtstarttime" runat="server" /></td>
                <td><ky:KYlabel ID="lblEnd" runat="server" Lankey="SalesBehavior_END_DATE" /></td>
                <td><asp:TextBox ID="txtendtime" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTarget" runat="server" Lankey="SalesBehavior_target" /></td>
                <td><asp:TextBox ID="txttarget" runat="server" /></td>
                <td><ky:KYlabel ID="lblCompleted" runat="server" Lankey="SalesBehavior_Completed" /></td>
                <td><asp:TextBox ID="txtcompleted" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblUnCompleted" runat="server" Lankey="SalesBehavior_UnCompleted" /></td>
                <td><asp:TextBox ID="txtununcomplete" runat="server" /></td>
            </tr>
        </table>
    </form>
</body>
</html>
