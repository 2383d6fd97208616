<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_CustomerDemand_ShowCustomerDemand" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_ViewCustomerDemand %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RequirementNo %>" /></td><td id="tdCustDemandNo" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td id="tdCustName" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td id="tdCustLinkMan" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactPhone %>" /></td><td id="tdLinkManTel" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactSAddress %>" /></td><td id="tdCustAddr" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemSubject %>" /></td><td id="tdQestionTheme" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:Label ID="lbUrgency" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionDate %>" /></td><td id="tdAskDate" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemDescription %>" /></td><td><asp:Label ID="lbDescript" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_LastProcessingDate %>" /></td><td id="tdLastDate" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ResultDT %>" /></td><td><asp:Label ID="lbRealDate" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SolutionDescription %>" /></td><td><asp:Label ID="lbSolveDecript" runat="server" /></td></tr>
        </table>
        <asp:GridView ID="gvShowFiles" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvShowFiles_RowDataBound">
            <Columns>
                <asp:BoundField HeaderText="<%$ Lang:COMMON_NO. %>" />
                <asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_AttachmentName %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="likFileName" runat="server" Text='<%# Eval("SCA_ATTACHED_FILE_NAME") %>' OnClick="likFileName_Click" />
                        <asp:TextBox ID="txtScaURL" runat="server" style="display:none" Text='<%# Eval("SCA_ATTACHED_FILE_URL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <uc1:EditInfo ID="EditInfo1" runat="server" />
    </form>
</body>
</html>
