<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_RequirementInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/AutoComplete.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server" visible="false">
            <ky:KYHyperLink ID="btnEdit" runat="server" ImageUrl="~/images/edit.png" Text="<%$ Lang:COMMON_Button_Edit %>" />
        </div>
        <asp:HiddenField ID="hdnCustKey" runat="server" />
        <asp:HiddenField ID="hdnSrfKey" runat="server" />
        <table>
            <tr>
                <td><ky:KYlabel ID="lblCustName" runat="server" Lankey="SalesBehavior_lblCustName" /></td>
                <td>
                    <asp:TextBox ID="txtCustomer" runat="server" />
                    <ky:KYImageButton ID="SearchBtn" runat="server" ImageUrl="~/images/search.gif" OnClick="SearchBtn_Click" CausesValidation="false" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" />
                    <ky:KYRequiredFieldValidator ID="rdfCustName" runat="server" ControlToValidate="txtCustomer" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblContact" runat="server" Lankey="SalesBehavior_lblContact" /></td>
                <td><asp:DropDownList ID="ddlContacts" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblTel" runat="server" Lankey="SalesBehavior_lblTel" /></td>
                <td><asp:TextBox ID="txtTel" runat="server" /></td>
                <td><ky:KYlabel ID="lblAddr" runat="server" Lankey="SalesBehavior_lblAddr" /></td>
                <td><asp:TextBox ID="txtAddress" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblSalesman" runat="server" Lankey="SalesBehavior_lblSalesman" /></td>
                <td>
                    <asp:DropDownList ID="ddlSales" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSales_SelectedIndexChanged" />
                    <asp:TextBox ID="txtSale" runat="server" Visible="false" />
                    <ky:KYRequiredFieldValidator ID="reqsales" runat="server" ControlToValidate="ddlSales" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblOpportunity" runat="server" Lankey="SalesBehavior_Opportunity" /></td>
                <td>
                    <asp:DropDownList ID="ddlOppor" runat="server" />
                    <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_NewOpportunity %>" /><asp:TextBox ID="txtOppor" runat="server" />
                    <ky:KYImageButton ID="ibtnOpporNew" runat="server" ImageUrl="~/images/new.gif" OnClick="ibtnOpporNew_Click" CausesValidation="false" AlternateText="<%$ Lang:COMMON_Markup_NewOpportunity %>" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblSubject" runat="server" Lankey="SalesBehavior_lblSubject" /></td>
                <td>
                    <asp:TextBox ID="txtSubject" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqSubject" runat="server" ControlToValidate="txtSubject" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblUrgency" runat="server" Lankey="SalesBehavior_UrgencyLevel" /></td>
                <td><asp:DropDownList ID="drpUrgencyLevel" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblQuestionTime" runat="server" Lankey="SalesBehavior_QuestionTime" /></td>
                <td>
                    <ky:DatePicker ID="txtQuestionTime" runat="server" />
                    <ky:KYRequiredFieldValidator ID="reqQuestionTime" runat="server" ControlToValidate="txtQuestionTime" ErrorMessage="*" Display="Dynamic" />
                    <asp:CompareValidator ID="cpvCurrentDT" runat="server" ControlToValidate="txtQuestionTime" Operator="LessThanEqual" Type="Date" ErrorMessage="*" Display="Dynamic" />
                </td>
                <td><ky:KYlabel ID="lblFinal" runat="server" Lankey="SalesBehavior_FinalSolutionTime" /></td>
                <td><ky:DatePicker ID="txtFinalSolutionTime" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblRecordor" runat="server" Lankey="SalesBehavior_lblrecorder" /></td>
                <td><asp:TextBox ID="txtrecordor" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblDescription" runat="server" Lankey="SalesBehavior_Description" /></td>
                <td colspan="3"><asp:TextBox ID="txtQuestionDescription" runat="server" TextMode="MultiLine" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblResultDT" runat="server" Lankey="SalesBehavior_ResultDT" /></td>
                <td><ky:DatePicker ID="txtResultDT" runat="server" /></td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblResult" runat="server" Lankey="SalesBehavior_Result" /></td>
                <td colspan="3">
                    <asp:TextBox ID="txtResult" runat="server" TextMode="MultiLine" />
                    <asp:CustomValidator ID="cvResult" runat="server" ErrorMessage="*" Display="Dynamic" />
                </td>
            </tr>
            <tr>
                <td><ky:KYlabel ID="lblAttachment" runat="server" Lankey="SalesBehavior_AttachmentName" /></td>
                <td colspan="3">
                    <asp:FileUpload ID="RelatedFile" runat="server" />
                    <ky:KYButton ID="btnUpload" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btnUpload_Click" CausesValidation="false" />
                    <ky:KYlabel ID="lblFileUp" runat="server" />
                </td>
            </tr>
        </table>
        <ky:KYGridView ID="gvRequirementInfo" runat="server" AutoGenerateColumns="False" Width="100%" DataKeyNames="AT_ID" OnRowDataBound="gvRequirementInfo_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %><asp:Label ID="lblKey" runat="server" style="display:none" Text='<%# Eval("AT_ID") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AT_FILE_NAME" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtdelete" runat="server" Text="<%$ Lang:删除 %>" CommandName="Delete" OnClick="lbtdelete_Click" CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <ky:KYlabel ID="lblMsg" runat="server" ForeColor="Red" />
        <div>
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnReopen" runat="server" Text="<%$ Lang:COMMON_Markup_Reopen %>" Visible="false" OnClick="btnReopen_Click" CausesValidation="false" />
            <ky:KYButton ID="btnSaveAfterOpen" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" Visible="false" OnClick="btnSaveAfterReopen_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
        </div>
    </form>
</body>
</html>
