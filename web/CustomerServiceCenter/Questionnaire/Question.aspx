<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_Question" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_EditQuestionnaire %>" /></title>
    <script type="text/javascript">
        function ShowQuestions(invNo) { document.getElementById("frmList").src = "QuestionList.aspx?invNo=" + invNo; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireNo %>" /></td><td><asp:Label ID="lblNo" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireName %>" /></td><td><asp:Label ID="lblName" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireStatus %>" /></td><td><asp:Label ID="lblState" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireType %>" /></td><td><asp:Label ID="lblType" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><asp:Label ID="lblStartDate" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /></td><td><asp:Label ID="lblEndDate" runat="server" /></td>
            </tr>
        </table>
        <iframe id="frmList" name="frmList" width="100%" height="260" frameborder="0"></iframe>
        <iframe id="frmEdit" name="frmEdit" width="100%" height="320" frameborder="0"></iframe>
    </form>
</body>
</html>
