<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_TrackOutContactInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript">
        // 客户名称框离开时：同 AutoCompleteAsyn 设的 CheckData，按名称向主机取客户键值填入 CID (打入名称而未点选时，保存的客户只由此而来)
        function txtCustNameOnblur() { CheckData(document.getElementById('txtCustName'), 'CheckCustData', "", 'CID', '', 'TRK_TRACK_CONTACT'); }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server">
            <ky:KYHyperLink ID="btnEdit" runat="server" ImageUrl="~/images/edit.png" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <input id="CID" runat="server" type="hidden" />
        <asp:HiddenField ID="hfFlag" runat="server" />
        <asp:HiddenField ID="hfEmpNo" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblVisitDate" runat="server" Lankey="Studio_GoToVisitCust_Time" /></td>
                <td>
                    <ky:DatePicker ID="txtVisitDate" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtVisitDate" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="Studio_GoToVisitCust_CustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <asp:ImageButton ID="btnCustomerSelect" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" OnClick="btnCustomerSelect_Click" CausesValidation="false" />
                    <ky:KYRequiredFieldValidator ID="Req2" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblContactMan" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:TextBox ID="txtContactMan" runat="server" /></td>
                <td><ky:KYlabel ID="lblContactPhone" runat="server" Lankey="SalesBehavior_lblTel" /></td>
                <td><asp:TextBox ID="txtContactPhone" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblAddress" runat="server" Lankey="SalesBehavior_lblAddr" /></td>
                <td colspan="3"><asp:TextBox ID="txtAddress" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblEmpName" runat="server" Lankey="Studio_GoToVisitCust_EMP" /></td>
                <td>
                    <asp:TextBox ID="txtEmpName" runat="server" ReadOnly="true" />
                    <asp:Image ID="btnEmpSelect" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" />
                    <ky:KYRequiredFieldValidator ID="Req3" runat="server" ControlToValidate="txtEmpName" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblJoin" runat="server" Lankey="Studio_GoToVisitCust_Join" /></td>
                <td>
                    <asp:TextBox ID="txtJoin" runat="server" ReadOnly="true" />
                    <asp:ImageButton ID="ibtnMultiEmpSelect" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="ibtnMultiEmpSelect_Click" CausesValidation="false" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblStatus" runat="server" Lankey="Studio_GoToVisitCust_Status" /></td>
                <td colspan="3">
                    <asp:DropDownList ID="ddlStatus" runat="server" Enabled="false" />
                    <ky:KYlabel ID="lblAuditStatus" runat="server" Lankey="FlowAudit_AuditStatus" />
                    <asp:DropDownList ID="ddlAuditStatus" runat="server" Enabled="false" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblVisitSubject" runat="server" Lankey="Studio_GoToVisitCust_Subject" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtVisitSubject" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Req4" runat="server" ControlToValidate="txtVisitSubject" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblVisitContent" runat="server" Lankey="SalesBehavior_VisitContent" /></td>
                <td colspan="3"><asp:TextBox ID="TxtVisitContent" runat="server" TextMode="MultiLine" /></td>
            </tr>
        </table>
        <div id="divFlow" runat="server">
            <asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Flow %>" /> <asp:DropDownList ID="ddlFlow" runat="server" DataTextField="FLOW_NAME" DataValueField="FLOW_KEY" />
        </div>
        <div id="divRecords" runat="server">
            <asp:Image ID="imgHistory" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:FlowAudit_AuditRecord %>" />
            <ky:KYlabel ID="lblHistory" runat="server" Lankey="FlowAudit_AuditRecord" />
        </div>
        <ky:KYlabel ID="MessageInfo" runat="server" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnSubmitToAudit" runat="server" Text="<%$ Lang:COMMON_Button_SubmitAudit %>" OnClick="btnSubmitToAudit_Click" CausesValidation="false" />
            <ky:KYButton ID="btnEffect" runat="server" Text="<%$ Lang:生效 %>" OnClick="btnEffect_Click" CausesValidation="false" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
