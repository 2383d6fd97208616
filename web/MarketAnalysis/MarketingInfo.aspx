<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_MarketingInfo" %>
<%@ Register Src="~/Usercontrols/department.ascx" TagName="department" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<%@ Register Assembly="SandTrap.WebControls" Namespace="SandTrap.WebControls" TagPrefix="st" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfOptype" runat="server" />
        <asp:HiddenField ID="hfSave" runat="server" />
        <asp:HiddenField ID="hfKey" runat="server" />
        <asp:HiddenField ID="hfStatus" runat="server" />
        <asp:HiddenField ID="hfChange1" runat="server" />
        <asp:HiddenField ID="hfChange2" runat="server" />
        <div id="topEditDiv" runat="server">
            <ky:KYHyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></ky:KYHyperLink>
        </div>
        <div id="divRecords" runat="server">
            <img id="imgHistory" runat="server" src="~/images/history.gif" alt="" />
            <ky:KYlabel ID="lblHistory" runat="server" Lankey="FlowAudit_AuditRecord"></ky:KYlabel>
        </div>
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_No %>" /></td><td><asp:TextBox ID="txtMarketNo" runat="server" ReadOnly="true"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Name %>" /></td>
                <td><asp:TextBox ID="txtMarketName" runat="server"></asp:TextBox>
                    <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtMarketName" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblStaus" runat="server" Lankey="SalesBehavior_Status"></ky:KYlabel></td><td><asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList></td>
                <td><ky:KYlabel ID="lblAuditStatus" runat="server" Lankey="FlowAudit_AuditStatus"></ky:KYlabel></td><td><asp:DropDownList ID="ddlAuditStatus" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Type %>" /></td><td><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:部门 %>" /></td><td><uc1:department ID="ddlDept" runat="server" /><asp:TextBox ID="txtDept" runat="server" Visible="false"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_target %>" /></td><td><asp:TextBox ID="txtTarget" runat="server" TextMode="MultiLine"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Purpose %>" /></td><td><asp:TextBox ID="txtAim" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><ky:MinDate ID="txtStartDT" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Req3" runat="server" ControlToValidate="txtStartDT" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /></td><td><ky:MaxDate ID="txtEndDT" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Req4" runat="server" ControlToValidate="txtEndDT" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Budget %>" /></td><td><st:NumberBox ID="txtBudget" runat="server"></st:NumberBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExpectedOpportunities %>" /></td><td><asp:TextBox ID="txtEstdOpp" runat="server"></asp:TextBox>
                    <ky:KYRangeValidator ID="Valid2" runat="server" ControlToValidate="txtEstdOpp" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="*" EnableClientScript="false"></ky:KYRangeValidator></td>
            </tr>
            <tr id="trReal" runat="server" visible="false">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ActualCost %>" /></td><td><st:NumberBox ID="txtRealExpense" runat="server"></st:NumberBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ActualOpportunities %>" /></td><td><asp:TextBox ID="txtRealOpp" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Description %>" /></td><td colspan="3"><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:负责人 %>" /></td>
                <td><asp:TextBox ID="txtLeader" runat="server"></asp:TextBox><asp:Button ID="btnSearchEmp1" runat="server" Text="..." OnClick="btnSearchEmp1_Click" />
                    <ky:KYRequiredFieldValidator ID="Req5" runat="server" ControlToValidate="txtLeader" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_GoToVisitCust_Join %>" /></td>
                <td><asp:TextBox ID="txtParticipant" runat="server"></asp:TextBox><asp:Button ID="btnSearchEmp2" runat="server" Text="..." OnClick="btnSearchEmp2_Click" /></td>
            </tr>
        </table>
        <div id="divFlow" runat="server">
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ApprovalFlow %>" /> <asp:DropDownList ID="ddlFlow" runat="server" DataTextField="FLOW_NAME" DataValueField="FLOW_KEY"></asp:DropDownList>
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnSubmitToAudit" runat="server" Text="<%$ Lang:COMMON_Button_SubmitAudit %>" OnClick="btnSubmitToAudit_Click" />
        <ky:KYButton ID="btnEffect" runat="server" Text="<%$ Lang:生效 %>" OnClick="btnEffect_Click" />
        <ky:KYButton ID="btnExcute" runat="server" Text="<%$ Lang:执行 %>" OnClick="btnExcute_Click" />
        <ky:KYButton ID="btnCompleted" runat="server" Text="<%$ Lang:完成 %>" OnClick="btnCompleted_Click" />
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
