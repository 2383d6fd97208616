<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="SystemSetting_A_UserGroupList" %>
<%@ Register Src="~/Usercontrols/department.ascx" TagName="department" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript">
        function changeDisplay(show) {
            var row = document.getElementById("trContent");
            if (row) row.style.display = show == 1 ? "" : "none";
        }
        function changeConfirm(msg, existsMsg) {
            document.getElementById("updateFlag").value = confirm(msg) ? "1" : "0";
            return true;
        }
        function onChangeSelect(index, classId) {
            document.getElementById("menuIndex").value = index;
            document.getElementById("menuKey").value = classId;
            document.getElementById("btnhd").click();
        }
        function SelectAll(box) {
            var inputs = document.getElementById("gvPermission").getElementsByTagName("input");
            for (var i = 0; i < inputs.length; i++) {
                if (inputs[i].type == "checkbox" && !inputs[i].disabled) inputs[i].checked = box.checked;
            }
        }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <ky:KYButton ID="btnNew_Up" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" CausesValidation="false" />
            <ky:KYButton ID="btnDelete_Up" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" CausesValidation="false" />
            <ky:KYButton ID="btnSave_Up" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnCancel_Up" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" CausesValidation="false" Visible="false" />
        </div>
        <table>
            <tr>
                <td valign="top"><asp:TreeView ID="tvGroupList" runat="server" OnSelectedNodeChanged="tvGroupList_SelectedNodeChanged" /></td>
                <td valign="top">
                    <table>
                        <tr id="trInfo" runat="server"><td colspan="2"><ky:KYlabel ID="lblInfo" runat="server" /></td></tr>
                        <tr>
                            <td><ky:KYlabel ID="lblName" runat="server" Lankey="CustomerResource_Name" /></td>
                            <td><asp:TextBox ID="txtName" runat="server" MaxLength="50" /><ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtName" ErrorMessage="*" /></td>
                        </tr>
                        <tr id="trHidden" runat="server">
                            <td><ky:KYlabel ID="lblLogName" runat="server" Lankey="SystemSetting_LoginName" /></td>
                            <td><asp:TextBox ID="txtLogName" runat="server" ReadOnly="true" /> <ky:KYlabel ID="lblDept" runat="server" Lankey="SystemSetting_Dept" /> <uc1:department ID="ddlDept" runat="server" /></td>
                        </tr>
                        <tr id="trContent" runat="server">
                            <td colspan="2">
                                <div id="menuContainer" runat="server"></div>
                                <ky:KYGridView ID="gvPermission" runat="server" AutoGenerateColumns="false">
                                    <Columns>
                                        <asp:TemplateField><ItemTemplate><%# Eval("uc_prog_nm") %></ItemTemplate></asp:TemplateField>
                                    </Columns>
                                </ky:KYGridView>
                                <ky:KYlabel ID="lblUCDesc" runat="server" />
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
        </table>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" CausesValidation="false" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" CausesValidation="false" />
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" CausesValidation="false" Visible="false" />
            <asp:Label ID="lblMsg" runat="server" />
            <asp:Button ID="btnhd" runat="server" OnClick="btnhd_Click" CausesValidation="false" style="display:none" />
            <asp:HiddenField ID="menuCount" runat="server" />
            <asp:HiddenField ID="menuKey" runat="server" />
            <asp:HiddenField ID="menuIndex" runat="server" />
            <asp:HiddenField ID="opType" runat="server" />
            <asp:HiddenField ID="nodeValue" runat="server" />
            <asp:HiddenField ID="updateFlag" runat="server" Value="0" />
            <asp:HiddenField ID="hfClass1" runat="server" />
        </div>
    </form>
</body>
</html>
