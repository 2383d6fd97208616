<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_CustomerDemand_AddCustomerDemand" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title><%= pageTitle %></title>
    <script type="text/javascript">
        function EnableControl() {
            var ids = ["txtCustNo", "txtCustLinkMan", "txtLinkManTel", "txtCustAddr", "iptAskDate", "txtLastDate", "inpRealDate"];
            for (var i = 0; i < ids.length; i++) {
                var c = document.getElementById(ids[i]);
                if (c) c.disabled = true;
            }
        }
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <input id="hfRequest" runat="server" type="hidden" />
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RequirementNo %>" /></td>
                <td><input id="txtCustNo" runat="server" type="text" readonly="readonly" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td>
                <td>
                    <input id="txtCustName" runat="server" type="text" readonly="readonly" />
                    <input id="hidEmployeeID" runat="server" type="hidden" />
                    <asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" OnClick="ibtnSearch_Click" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" CausesValidation="false" />
                    <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td>
                <td><input id="txtCustLinkMan" runat="server" type="text" readonly="readonly" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactPhone %>" /></td>
                <td><input id="txtLinkManTel" runat="server" type="text" readonly="readonly" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactSAddress %>" /></td>
                <td><input id="txtCustAddr" runat="server" type="text" readonly="readonly" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td>
                <td><asp:DropDownList ID="ddlUrgency" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_QuestionDate %>" /></td>
                <td><input id="iptAskDate" runat="server" type="text" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_LastProcessingDate %>" /></td>
                <td><input id="txtLastDate" runat="server" type="text" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemSubject %>" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtQestionTheme" runat="server" />
                    <ky:KYRequiredFieldValidator ID="Req2" runat="server" ControlToValidate="txtQestionTheme" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProblemDescription %>" /></td>
                <td colspan="3"><asp:TextBox ID="txtDescript" runat="server" TextMode="MultiLine" /></td>
            </tr>
            <tr>
                <td id="tdSolveDateTxt" runat="server" style="display:none"><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_ResultDT %>" /></td>
                <td id="tdSolveDate" runat="server" style="display:none"><input id="inpRealDate" runat="server" type="text" /></td>
            </tr>
            <tr id="trSolveScript" runat="server" style="display:none">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_SolutionDescription %>" /></td>
                <td colspan="3"><asp:TextBox ID="txtSolveDecript" runat="server" TextMode="MultiLine" /></td>
            </tr>
            <tr id="trfile" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Attachment %>" /></td>
                <td id="tdfile" runat="server"></td>
                <td colspan="2">
                    <asp:FileUpload ID="fupFile" runat="server" />
                    <asp:Button ID="btnUpload" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btnUpload_Click1" />
                    <asp:LinkButton ID="lkDel" runat="server" Visible="false" OnClick="ldDel_Click" />
                </td>
            </tr>
            <tr id="trDocument" runat="server" style="display:none">
                <td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Attachment %>" /></td>
                <td colspan="3">
                    <asp:FileUpload ID="fileUpload" runat="server" />
                    <asp:Button ID="btn_UpFiles" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btn_UpFiles_Click" />
                    <asp:Label ID="lbupload" runat="server" />
                    <asp:GridView ID="gvUpFiles" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvUpFiles_RowDataBound" OnSelectedIndexChanged="gvUpFiles_SelectedIndexChanged">
                        <Columns>
                            <asp:BoundField HeaderText="<%$ Lang:COMMON_NO. %>" />
                            <asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_AttachmentName %>">
                                <ItemTemplate>
                                    <asp:LinkButton ID="likFileName" runat="server" Text='<%# Eval("SCA_ATTACHED_FILE_NAME") %>' OnClick="likFileName_Click" />
                                    <asp:TextBox ID="txtScaKey" runat="server" style="display:none" Text='<%# Eval("SCA_KEY") %>' />
                                    <asp:TextBox ID="txtScaURL" runat="server" style="display:none" Text='<%# Eval("SCA_ATTACHED_FILE_URL") %>' />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:CommandField HeaderText="<%$ Lang:Cust_Import_Import_Operate %>" ShowSelectButton="true" SelectText="<%$ Lang:删除 %>" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" OnClick="btnCancel_Click" CausesValidation="false" />
        <asp:Button ID="btnOrder" runat="server" Text="<%$ Lang:COMMON_Markup_CreateOrder %>" Visible="false" />
        <asp:Button ID="btnAddPrice" runat="server" Text="<%$ Lang:报价 %>" Visible="false" />
        <asp:Button ID="btnBargain" runat="server" Text="<%$ Lang:COMMON_Markup_NewContract %>" Visible="false" />
        <uc1:EditInfo ID="EditInfo1" runat="server" />
    </form>
</body>
</html>
