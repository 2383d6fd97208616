<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlowAudit_FlowInfo" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_AddFlow %>" /></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server"><asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></asp:HyperLink></div>
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_FlowName %>" /></td><td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_FlowType %>" /></td><td><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:有效 %>" /></td><td><asp:CheckBox ID="chkIsValid" runat="server" Checked="true" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_FlowRemark %>" /></td><td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
        </table>
        <table>
            <tr>
                <td rowspan="4"><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_AuditNodeName %>" /><br /><asp:ListBox ID="listboxNode" runat="server" DataTextField="FP_NM" DataValueField="FP_KEY" AutoPostBack="true" OnSelectedIndexChanged="listboxNode_SelectedIndexChanged"></asp:ListBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ApprovalNode %>" /></td><td><asp:TextBox ID="txtNodeName" runat="server"></asp:TextBox><asp:Label ID="lblExistName" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Approver %>" /></td>
                <td><asp:TextBox ID="txtAuditor" runat="server" ReadOnly="true"></asp:TextBox>
                    <asp:Button ID="btnSearchEmp" runat="server" Text="..." OnClick="btnSearchEmp_Click" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ApprovalMethod %>" /></td><td><asp:RadioButtonList ID="radAuditType" runat="server" RepeatDirection="Horizontal"></asp:RadioButtonList></td>
            </tr>
            <tr>
                <td colspan="2">
                    <input type="hidden" id="txtNodeKey" runat="server" /><input type="hidden" id="hfStatus" runat="server" />
                    <asp:Button ID="btnNodeAdd" runat="server" Text="<%$ Lang:COMMON_Button_Add %>" OnClick="btnNodeAdd_Click" />
                    <asp:Button ID="btnNodeUpdate" runat="server" Text="<%$ Lang:修改 %>" OnClick="btnNodeUpdate_Click" />
                    <asp:Button ID="btnNodeDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnNodeDelete_OnClick" />
                    <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" OnClick="btnClose_Click" />
    </form>
</body>
</html>
