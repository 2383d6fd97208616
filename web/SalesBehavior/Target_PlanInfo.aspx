<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_Target_PlanInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input id="EmpNo" runat="server" type="hidden" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblemployee" runat="server" Lankey="SalesBehavior_lblemployee" /></td>
                <td>
                    <asp:TextBox ID="txtemployee" runat="server" />
                    <ky:KYImageButton ID="searchbtn" runat="server" ImageUrl="~/images/search.gif" OnClientClick="return false;" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" />
                    <ky:KYRequiredFieldValidator ID="reqemp" runat="server" ControlToValidate="txtemployee" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTaskType" runat="server" Lankey="SalesBehavior_TaskType" /></td>
                <td><asp:DropDownList ID="drpTaskType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpTaskType_SelectedIndexChanged" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblStart" runat="server" Lankey="SalesBehavior_START_DATE" /></td>
                <td><ky:DatePicker ID="txtstarttime" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblEnd" runat="server" Lankey="SalesBehavior_END_DATE" /></td>
                <td><ky:DatePicker ID="txtendtime" runat="server" /></td>
            </tr>
            <tr>
                <td id="TD1" runat="server"><ky:KYlabel ID="lblTarget" runat="server" Lankey="SalesBehavior_target" /></td>
                <td><asp:TextBox ID="txttarget" runat="server" /></td>
            </tr>
            <tr id="TDtotal" runat="server" style="display:none">
                <td><ky:KYlabel ID="lblTotal" runat="server" Lankey="SalesBehavior_TargetAmount" /></td>
                <td><st:NumberBox ID="txttotal" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblRemarks" runat="server" Lankey="SalesBehavior_Remark" /></td>
                <td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></td>
            </tr>
        </table>
        <ky:KYlabel ID="Errmsg" runat="server" ForeColor="Red" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
