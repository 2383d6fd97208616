<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_QuestionList" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <style type="text/css">.hide { display: none; }</style>
    <script type="text/javascript">
        function Navigation(quesNo, type) { parent.document.getElementById("frmEdit").src = "AddQuestion.aspx?quesNo=" + quesNo + "&type=" + type; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnCreate" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnCreate_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:Button ID="btnFinish" runat="server" Text="<%$ Lang:完成 %>" OnClick="btnFinish_Click" />
        <asp:GridView ID="gvQuestionList" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvQuestionList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><img src="../../images/edit.png" alt="" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="INV_QUST_ID" HeaderStyle-CssClass="hide" ItemStyle-CssClass="hide" />
                <asp:BoundField DataField="INV_QUST_SEQ" HeaderText="<%$ Lang:SystemSetting_HeaderText_RuningNumbers %>" />
                <asp:BoundField DataField="INV_QUST_TEXT" HeaderText="<%$ Lang:COMMON_Markup_ProblemContent %>" />
                <asp:BoundField DataField="INV_QUST_TYPE_CD" HeaderStyle-CssClass="hide" ItemStyle-CssClass="hide" />
                <asp:BoundField DataField="INV_QUST_TYPE_DESCR" HeaderText="<%$ Lang:COMMON_Markup_ProblemType %>" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
