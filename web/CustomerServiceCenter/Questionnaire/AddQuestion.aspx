<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Questionnaire_AddQuestion" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function RefreshList(invNo) { parent.document.getElementById("frmList").src = "QuestionList.aspx?invNo=" + invNo; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemType %>" /> <asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlType_SelectedIndexChanged" />
        <asp:PlaceHolder ID="plhUserControl" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    </form>
</body>
</html>
