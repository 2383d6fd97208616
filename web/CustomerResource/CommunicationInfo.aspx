<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CommunicationInfo" %>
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
    <form id="form1" runat="server" enctype="multipart/form-data">
        <div id="topEditDiv" runat="server"><ky:KYHyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></ky:KYHyperLink></div>
        <asp:HiddenField ID="hfCustKey" runat="server" />
        <asp:HiddenField ID="hfOptype" runat="server" />
        <input id="contactkey" runat="server" type="hidden" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server"></asp:TextBox>
                <asp:RequiredFieldValidator ID="rfv1" runat="server" ControlToValidate="txtCustName" ErrorMessage="*" EnableClientScript="false"></asp:RequiredFieldValidator>
                <ky:KYButton ID="btnSearchCust" runat="server" Text="..." OnClick="btnSearchCust_Click" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:DropDownList ID="ddlContact" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:TextBox ID="txtContactTel" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_lblAddr %>" /></td><td><asp:TextBox ID="txtAddress" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_Contact %>" /></td><td><asp:DropDownList ID="ddlContactMethod" runat="server"></asp:DropDownList></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CommunicatTime %>" /></td><td><ky:DatePicker ID="txtContactDT" runat="server" />
                <asp:RequiredFieldValidator ID="rfvContactDT" runat="server" ControlToValidate="txtContactDT" ErrorMessage="*" EnableClientScript="false"></asp:RequiredFieldValidator></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_ExpContact %>" /></td><td><asp:CheckBox ID="chbExpContact" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /></td><td><asp:TextBox ID="txtCreateBy" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Subject %>" /></td><td colspan="3"><asp:TextBox ID="txtSubject" runat="server"></asp:TextBox>
                <asp:RequiredFieldValidator ID="rfvSubject" runat="server" ControlToValidate="txtSubject" ErrorMessage="*" EnableClientScript="false"></asp:RequiredFieldValidator></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_ContactContent %>" /></td><td colspan="3"><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactResult2 %>" /></td><td colspan="3"><asp:TextBox ID="txtResult" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Attachment %>" /></td><td colspan="3"><asp:FileUpload ID="RelatedFile" runat="server" />
                <ky:KYButton ID="btnUpload" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btnUpload_Click" CausesValidation="false" />
                <asp:Label ID="lblFileUp" runat="server"></asp:Label></td></tr>
        </table>
        <ky:KYGridView ID="gvCommuDocInfo" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvCommuDocInfo_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %><asp:Label ID="lblKey" runat="server" Text='<%# Eval("AT_ID") %>' style="display:none"></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AT_FILE_NAME" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtdelete" runat="server" Text="<%$ Lang:删除 %>" CommandName="Delete" OnClick="lbtdelete_Click" CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" CausesValidation="false" />
    </form>
</body>
</html>
