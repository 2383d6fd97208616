<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_SalesGoalInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <script type="text/javascript">
            // 保存前：须有员工；新目标再向 AutoCompleteAsyn 问登录员工是否已为该员工设定了所选年度的目标 (checksalesgoalexists)
            function CheckTarget() {
                var empNo = document.getElementById("EmpNo").value;
                if (empNo == "" || document.getElementById("txtemployee").value == "") {
                    alert("<%= GetMutillanguageForScript("SalesBehavior_lblemployee") %>：<%= GetMutillanguageForScript("COMMON_Validate_Message_9") %>");
                    return false;
                }
                if (document.getElementById("hdnKey").value != "") return true;
                var xhr = new XMLHttpRequest();
                xhr.open("GET", "../AutoCompleteAsyn.aspx?type=checksalesgoalexists&words=" + encodeURIComponent(empNo)
                    + "&condition=" + document.getElementById("ddlYear").value + ",<%= UserInfo.EMP_EMP_NO %>", false);
                xhr.send(null);
                if (eval(xhr.responseText).value == "1") {
                    alert("<%= GetMutillanguageForScript("SystemSetting_ThisInfoExit") %>");
                    return false;
                }
                return true;
            }
        </script>
        <div id="topEditDiv" runat="server" visible="false">
            <ky:KYHyperLink ID="btnEdit" runat="server" ImageUrl="~/images/edit.png" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <asp:HiddenField ID="hdnKey" runat="server" />
        <asp:HiddenField ID="hfCurrencyPrecision" runat="server" />
        <input id="EmpNo" runat="server" type="hidden" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblemployee" runat="server" Lankey="SalesBehavior_lblemployee" /></td>
                <td>
                    <asp:TextBox ID="txtemployee" runat="server" />
                    <ky:KYImageButton ID="searchbtn" runat="server" ImageUrl="~/images/search.gif" OnClientClick="return false;" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" />
                    <ky:KYRequiredFieldValidator ID="reqemp" runat="server" ControlToValidate="txtemployee" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblYear" runat="server" Lankey="SalesBehavior_Year" /></td>
                <td><asp:DropDownList ID="ddlYear" runat="server" /></td>
            </tr>
        </table>
        <ky:KYGridView ID="gvMonthList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvMonthList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="SGD_MONTH" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("SGD_KEY") %>' />
                        <st:NumberBox ID="txtGoalAmt" runat="server" Text='<%# Eval("SGD_GOAL_AMT") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:TextBox ID="txtRemark" runat="server" Text='<%# Eval("SGD_REMARK") %>' /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYlabel ID="lblTotalText" runat="server" Lankey="SalesBehavior_TargetAmount" />
            <ky:KYlabel ID="lblTotal" runat="server" />
        </div>
        <ky:KYlabel ID="Errmsg" runat="server" ForeColor="Red" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
