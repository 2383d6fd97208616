<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="MarketAnalysis_CreateCustGroup" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // The value control that the code puts into UpdatePanel4 (text box, date box, drop-down or radio list) and the
        // state the code's startup scripts set (btnOKClickOnce, btnAddExpressionClickOnce).
        var btnOKClickOnce = 1;
        var btnAddExpressionClickOnce = 1;
        var currentcolor = "";
        function valueControls() {
            var panel = document.getElementById("UpdatePanel4");
            var list = [];
            var tags = ["input", "select"];
            for (var t = 0; t < tags.length; t++) {
                var els = panel.getElementsByTagName(tags[t]);
                for (var i = 0; i < els.length; i++) list.push(els[i]);
            }
            return list;
        }
        function needsValue() {
            return document.getElementById("ddlOperator").value.indexOf("NULL") < 0;
        }
        function showWarn(id, show) {
            var span = document.getElementById(id);
            if (span) span.style.visibility = show ? "visible" : "hidden";
        }
        // the value (and its text) of the value control into hdfValue / hdfValueDesc
        function readValue() {
            var value = "", desc = "";
            var els = valueControls();
            for (var i = 0; i < els.length; i++) {
                var el = els[i];
                if (el.tagName.toLowerCase() == "select") {
                    if (el.selectedIndex >= 0) { value = el.value; desc = el.options[el.selectedIndex].text; }
                    break;
                }
                if (el.type == "radio") {
                    if (el.checked) {
                        value = el.value;
                        var label = document.querySelector("label[for='" + el.id + "']");
                        desc = label ? label.innerHTML : el.value;
                        break;
                    }
                    continue;
                }
                if (el.type == "text") { value = el.value.replace(/^\s+|\s+$/g, ""); desc = value; break; }
            }
            document.getElementById("hdfValue").value = value;
            document.getElementById("hdfValueDesc").value = desc;
            return value;
        }
        function checkIsNumber(e, box) {
            var ok = box.value == "" || /^[-+]?\d+(\.\d+)?$/.test(box.value.replace(/^\s+|\s+$/g, ""));
            showWarn("span2", !ok);
            return ok;
        }
        function btnOK_click() {
            if (btnOKClickOnce != 1) return false;
            showWarn("span1", false);
            var value = readValue();
            if (needsValue()) {
                if (value == "") { showWarn("span1", true); return false; }
                var els = valueControls();
                for (var i = 0; i < els.length; i++) {
                    if (els[i].onblur && !checkIsNumber(null, els[i])) return false;
                }
            } else {
                document.getElementById("hdfValue").value = "";
                document.getElementById("hdfValueDesc").value = "";
            }
            btnOKClickOnce = 0;
            return true;
        }
        function btnAddExpression_click() {
            if (btnAddExpressionClickOnce != 1) return false;
            btnAddExpressionClickOnce = 0;
            return true;
        }
        // enabled = false (or no argument, after the group is saved) disables the value control
        function setValueCotrolEnable(enabled) {
            var els = valueControls();
            for (var i = 0; i < els.length; i++) els[i].disabled = !enabled;
        }
        function ddlOperator_SelectedIndexChanged(e, ddl) {
            setValueCotrolEnable(needsValue());
        }
        function cancelHightLight() {
            var ids = ["gvColumnDefine", "ddlOperator", "UpdatePanel4", "gvExpression", "gvFinalExpression"];
            for (var i = 0; i < ids.length; i++) {
                var el = document.getElementById(ids[i]);
                if (el) el.style.outline = "";
            }
        }
        function hightLight(ids) {
            for (var i = 0; i < ids.length; i++) {
                var el = document.getElementById(ids[i]);
                if (el) el.style.outline = "2px solid #F0C000";
            }
        }
        function hightLightPart1() { hightLight(["gvColumnDefine", "ddlOperator", "UpdatePanel4"]); }
        function hightLightPart2() { hightLight(["gvExpression"]); }
        function hightLightPart3() { hightLight(["gvFinalExpression"]); }
        // a join (并且/或者) chosen: a new condition may be given
        function and_or_1_click() { btnOKClickOnce = 1; setValueCotrolEnable(needsValue()); cancelHightLight(); hightLightPart1(); }
        function and_or_2_click() { btnOKClickOnce = 1; btnAddExpressionClickOnce = 1; setValueCotrolEnable(needsValue()); cancelHightLight(); hightLightPart1(); }
    </script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" OnAsyncPostBackError="ScriptManager1_AsyncPostBackError"></asp:ScriptManager>
        <asp:HiddenField ID="hdfValue" runat="server" />
        <asp:HiddenField ID="hdfValueDesc" runat="server" />
        <asp:HiddenField ID="hdfCustomerGroupID" runat="server" />
        <table>
            <tr>
                <td>
                    <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Category %>" /><asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged"></asp:DropDownList>
                    <asp:GridView ID="gvColumnDefine" runat="server" AutoGenerateColumns="false" DataKeyNames="COL_ID" ShowHeader="false"
                        OnRowDataBound="gv_RowDataBound" OnSelectedIndexChanged="gvColumnDefine_SelectedIndexChanged">
                        <Columns><asp:TemplateField><ItemTemplate><%# GetMutillanguage(Convert.ToString(Eval("COL_BUS_NM"))) %></ItemTemplate></asp:TemplateField></Columns>
                    </asp:GridView>
                </td>
                <td>
                    <asp:RadioButtonList ID="rblAndOr1" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rblAndOr1_SelectedIndexChanged">
                        <asp:ListItem Value=" AND " Text="<%$ Lang:MarketAnalysis_AND %>"></asp:ListItem>
                        <asp:ListItem Value=" OR " Text="<%$ Lang:MarketAnalysis_OR %>"></asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Operator %>" /><asp:DropDownList ID="ddlOperator" runat="server"></asp:DropDownList>
                    <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Value %>" /><asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
                    <ky:KYButton ID="btnOK" runat="server" CausesValidation="false" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOK_Click" />
                </td>
            </tr>
        </table>
        <asp:GridView ID="gvExpression" runat="server" AutoGenerateColumns="false" DataKeyNames="ExpressionNo" ShowHeader="false"
            OnRowDataBound="gv_RowDataBound" OnSelectedIndexChanged="gvExpression_SelectedIndexChanged">
            <Columns><asp:BoundField DataField="ExpressionText" /></Columns>
        </asp:GridView>
        <ky:KYButton ID="btnDeleteExpression" runat="server" CausesValidation="false" Text="<%$ Lang:删除 %>" OnClick="btnDeleteExpression_Click" />
        <asp:RadioButtonList ID="rblAndOr2" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rblAndOr2_SelectedIndexChanged">
            <asp:ListItem Value=" AND " Text="<%$ Lang:MarketAnalysis_AND %>"></asp:ListItem>
            <asp:ListItem Value=" OR " Text="<%$ Lang:MarketAnalysis_OR %>"></asp:ListItem>
        </asp:RadioButtonList>
        <ky:KYButton ID="btnAddExpression" runat="server" CausesValidation="false" Text="<%$ Lang:COMMON_Markup_Add %>" OnClick="btnAddExpression_Click" />
        <asp:GridView ID="gvFinalExpression" runat="server" AutoGenerateColumns="false" ShowHeader="false"
            OnRowDataBound="gv_RowDataBound" OnSelectedIndexChanged="gvFinalExpression_SelectedIndexChanged">
            <Columns><asp:BoundField DataField="Expression" /></Columns>
        </asp:GridView>
        <ky:KYButton ID="btnDeleteFinalExpression" runat="server" CausesValidation="false" Text="<%$ Lang:删除 %>" OnClick="btnDeleteFinalExpression_Click" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_CustomerGroupName %>" /> <asp:TextBox ID="txtCustGroup" runat="server"></asp:TextBox>
            <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtCustGroup" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator>
        </div>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <ky:KYButton ID="btnCaculate" runat="server" CausesValidation="false" Text="<%$ Lang:COMMON_Markup_Calculate %>" OnClick="btnCaculate_Click" />
        <ky:KYButton ID="btnDisplay" runat="server" CausesValidation="false" Text="<%$ Lang:COMMON_Markup_ViewCustomers %>" OnClick="btnDisplay_Click" />
        <ky:KYButton ID="btnComplete" runat="server" Text="<%$ Lang:完成 %>" OnClick="btnComplete_Click" />
        <ky:KYButton ID="btnCancel" runat="server" CausesValidation="false" Text="<%$ Lang:COMMON_Button_Cancel %>" OnClick="btnCancel_Click" />
    </form>
</body>
</html>
