<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerService_RetureVisitInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript">
        function returnVal(val) { window.returnValue = val; window.close(); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><ky:KYlabel ID="lblDealDate" runat="server" /></td>
                <td><asp:TextBox ID="txtDealDate" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblResult" runat="server" /></td>
                <td><asp:TextBox ID="txtResult" runat="server" TextMode="MultiLine" Rows="5" Columns="50" />
                    <ky:KYRequiredFieldValidator ID="reqResult" runat="server" ControlToValidate="txtResult" ErrorMessage="*" EnableClientScript="false" /></td>
            </tr>
            <tr id="trSatis" runat="server">
                <td><ky:KYlabel ID="lblSatis" runat="server" /></td>
                <td><asp:DropDownList ID="ddlSatis" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblWaitEmp" runat="server" /></td>
                <td><asp:TextBox ID="txtWaitEmp" runat="server" ReadOnly="true" /><input id="hdnWaitEmp" runat="server" type="hidden" />
                    <ky:KYButton ID="btnSearchEmp" runat="server" Text="..." CausesValidation="false" /></td>
            </tr>
        </table>
        <div>
            <ky:KYlabel ID="lblMsg" runat="server" />
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" OnClientClick="window.close();return false;" />
        </div>
    </form>
</body>
</html>
