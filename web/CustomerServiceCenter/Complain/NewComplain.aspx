<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Complain_NewComplain" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomerComplaint %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ServiceNo %>" /></td><td><asp:TextBox ID="txtServiceNo" runat="server" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" />
                    <asp:HiddenField ID="hfCustKey" runat="server" />
                    <asp:ImageButton ID="imgSelectCust" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" OnClick="imgSelect_Click" />
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:DropDownList ID="ddlContact" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /></td><td><asp:TextBox ID="txtContactTel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactAddress %>" /></td><td><asp:TextBox ID="txtContactAddress" runat="server" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_ComplaintObject %>" /></td>
                <td>
                    <asp:RadioButton ID="radlPerson" runat="server" GroupName="CompObject" Text="<%$ Lang:服务人员 %>" />
                    <asp:TextBox ID="txtCompEmployee" runat="server" />
                    <asp:HiddenField ID="hfCompEmployee" runat="server" />
                    <asp:ImageButton ID="imgCompPerson" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgCompEmployee_Click" />
                    <br />
                    <asp:RadioButton ID="radlProduct" runat="server" GroupName="CompObject" Text="<%$ Lang:产品 %>" />
                    <asp:TextBox ID="txtProduct" runat="server" />
                    <asp:HiddenField ID="hfProductID" runat="server" />
                    <asp:ImageButton ID="imgSelectProduct" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_PROD_SELECT %>" OnClick="imgSelectProduct_Click" />
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:DropDownList ID="ddlUrgencyLevel" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ComplaintDescription %>" /></td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerOpinion %>" /></td><td><asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RequestProcessing %>" /></td>
                <td>
                    <asp:RadioButton ID="radlProcessYes" runat="server" GroupName="Process" Text="<%$ Lang:是 %>" />
                    <asp:RadioButton ID="radlProcessNo" runat="server" GroupName="Process" Text="<%$ Lang:否 %>" />
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_dealWith %>" /></td>
                <td>
                    <asp:TextBox ID="txtTo" runat="server" />
                    <asp:HiddenField ID="hfToEmployee" runat="server" />
                    <asp:ImageButton ID="imgSelectEmployee" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelectEmployee_Click" />
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Result %>" /></td><td><asp:TextBox ID="txtProcessResult" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnProcess" runat="server" Text="<%$ Lang:处理 %>" OnClick="btnProcess_Click" />
        <asp:Button ID="btnAnswer" runat="server" Text="<%$ Lang:COMMON_Markup_Reply %>" />
        <asp:Button ID="btnVisit" runat="server" Text="<%$ Lang:回访 %>" />
        <uc1:EditInfo ID="EditInfo1" runat="server" />
    </form>
</body>
</html>
