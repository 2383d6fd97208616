<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlowAudit_FlowSetting" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr id="trOrder" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:DD %>" /></td>
                <td>
                    <asp:Repeater ID="repOrderflow" runat="server">
                        <ItemTemplate><input type="checkbox" name="orderFlow" value="<%# Eval("FLOW_KEY") %>" <%# IsUse(Eval("IS_USE")) ? "checked=\"checked\"" : "" %> /><%# Eval("FLOW_NAME") %></ItemTemplate>
                    </asp:Repeater>
                    <div id="orderDiv" runat="server"><asp:CheckBox ID="chkOrderflow" runat="server" Text="<%$ Lang:FlowAudit_UpdateSubDept %>" /><asp:CheckBox ID="chkOrderflow2" runat="server" Text="<%$ Lang:FlowAudit_UpdateUsers %>" /></div>
                </td>
            </tr>
            <tr id="trQuotation" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:BJD %>" /></td>
                <td>
                    <asp:Repeater ID="repPriceflow" runat="server">
                        <ItemTemplate><input type="checkbox" name="priceFlow" value="<%# Eval("FLOW_KEY") %>" <%# IsUse(Eval("IS_USE")) ? "checked=\"checked\"" : "" %> /><%# Eval("FLOW_NAME") %></ItemTemplate>
                    </asp:Repeater>
                    <div id="priceDiv" runat="server"><asp:CheckBox ID="chkPriceflow" runat="server" Text="<%$ Lang:FlowAudit_UpdateSubDept %>" /><asp:CheckBox ID="chkPriceflow2" runat="server" Text="<%$ Lang:FlowAudit_UpdateUsers %>" /></div>
                </td>
            </tr>
            <tr id="trContract" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:合同 %>" /></td>
                <td>
                    <asp:Repeater ID="repContactflow" runat="server">
                        <ItemTemplate><input type="checkbox" name="contactFlow" value="<%# Eval("FLOW_KEY") %>" <%# IsUse(Eval("IS_USE")) ? "checked=\"checked\"" : "" %> /><%# Eval("FLOW_NAME") %></ItemTemplate>
                    </asp:Repeater>
                    <div id="contactDiv" runat="server"><asp:CheckBox ID="chkContactflow" runat="server" Text="<%$ Lang:FlowAudit_UpdateSubDept %>" /><asp:CheckBox ID="chkContactflow2" runat="server" Text="<%$ Lang:FlowAudit_UpdateUsers %>" /></div>
                </td>
            </tr>
            <tr id="trFee" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:费用 %>" /></td>
                <td>
                    <asp:Repeater ID="repFeesflow" runat="server">
                        <ItemTemplate><input type="checkbox" name="feesFlow" value="<%# Eval("FLOW_KEY") %>" <%# IsUse(Eval("IS_USE")) ? "checked=\"checked\"" : "" %> /><%# Eval("FLOW_NAME") %></ItemTemplate>
                    </asp:Repeater>
                    <div id="feesDiv" runat="server"><asp:CheckBox ID="chkFeesflow" runat="server" Text="<%$ Lang:FlowAudit_UpdateSubDept %>" /><asp:CheckBox ID="chkFeesflow2" runat="server" Text="<%$ Lang:FlowAudit_UpdateUsers %>" /></div>
                </td>
            </tr>
            <tr id="trVisiting" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:拜访 %>" /></td>
                <td>
                    <asp:Repeater ID="repVisitingflow" runat="server">
                        <ItemTemplate><input type="checkbox" name="visitingFlow" value="<%# Eval("FLOW_KEY") %>" <%# IsUse(Eval("IS_USE")) ? "checked=\"checked\"" : "" %> /><%# Eval("FLOW_NAME") %></ItemTemplate>
                    </asp:Repeater>
                    <div id="visitingDiv" runat="server"><asp:CheckBox ID="chkVisitingflow" runat="server" Text="<%$ Lang:FlowAudit_UpdateSubDept %>" /><asp:CheckBox ID="chkVisitingflow2" runat="server" Text="<%$ Lang:FlowAudit_UpdateUsers %>" /></div>
                </td>
            </tr>
            <tr id="trMarketing" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:市场活动 %>" /></td>
                <td>
                    <asp:Repeater ID="repMarketflow" runat="server">
                        <ItemTemplate><input type="checkbox" name="marketActivityFlow" value="<%# Eval("FLOW_KEY") %>" <%# IsUse(Eval("IS_USE")) ? "checked=\"checked\"" : "" %> /><%# Eval("FLOW_NAME") %></ItemTemplate>
                    </asp:Repeater>
                    <div id="divMarketActivity" runat="server"><asp:CheckBox ID="chkMarketActivity" runat="server" Text="<%$ Lang:FlowAudit_UpdateSubDept %>" /><asp:CheckBox ID="chkMarketActivity2" runat="server" Text="<%$ Lang:FlowAudit_UpdateUsers %>" /></div>
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" OnClick="btnClose_Click" />
    </form>
</body>
</html>
