<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Consultation_NewConsulatin" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_3141 %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ConsultationNo %>" /></td><td><asp:TextBox ID="txtServiceNo" runat="server" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <asp:HiddenField ID="hfCustKey" runat="server" />
                    <asp:ImageButton ID="imgSelect" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" OnClick="imgSelect_Click" />
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:DropDownList ID="ddlContact" runat="server" OnSelectedIndexChanged="ddlContact_SelectedIndexChanged" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:TextBox ID="txtContactTel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactAddress %>" /></td><td><asp:TextBox ID="txtContactAddress" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_RequestType %>" /></td><td><asp:DropDownList ID="ddlQuestinoType" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:DropDownList ID="ddlUrgencyLevel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ConsultationContent %>" /></td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ReplyRequested %>" /></td>
                <td>
                    <asp:RadioButton ID="radNoRequest" runat="server" GroupName="Request" Checked="true" Text="<%$ Lang:否 %>" />
                    <asp:RadioButton ID="radRequest" runat="server" GroupName="Request" Text="<%$ Lang:是 %>" />
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Result %>" /></td><td><asp:TextBox ID="txtProcessResult" runat="server" TextMode="MultiLine" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RepliedBy %>" /></td>
                <td>
                    <asp:TextBox ID="txtTo" runat="server" ReadOnly="true" />
                    <asp:HiddenField ID="hfToEmployee" runat="server" />
                    <asp:ImageButton ID="imgSelectEmployee" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelectEmployee_Click" />
                </td>
            </tr>
        </table>
        <uc1:EditInfo ID="EditInfo1" runat="server" />
        <asp:Label ID="lblMsg" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnProcess" runat="server" Text="<%$ Lang:处理 %>" OnClick="btnProcess_Click" />
        <asp:Button ID="btnAnswer" runat="server" Visible="false" />
        <asp:Button ID="btnVisit" runat="server" Visible="false" />
        <asp:Button ID="btnFillContact" runat="server" style="display:none" OnClick="btnFillContact_Click" />
    </form>
</body>
</html>
