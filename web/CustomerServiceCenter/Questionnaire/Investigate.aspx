<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_Investigate" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_QuestionnaireInfo %>" /></title>
    <script type="text/javascript">
        function ShowOnGoing(url) { window.location.href = url; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireNo %>" /></td><td><asp:Label ID="lblNo" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireStatus %>" /></td><td><asp:Label ID="lblStatus" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireName %>" /></td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionnaireType %>" /></td><td><asp:DropDownList ID="ddlType" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><asp:TextBox ID="txtStartDate" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /></td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    </form>
</body>
</html>
