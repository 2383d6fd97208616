<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Communication_CommunicationDetail" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CustCommunicationInfo %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_No %>" /></td><td><asp:TextBox ID="txtKey" runat="server" ReadOnly="true" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td>
                <td>
                    <asp:TextBox ID="txtCustName" runat="server" ReadOnly="true" />
                    <asp:HiddenField ID="hfCustKey" runat="server" />
                    <asp:ImageButton ID="imgSelect" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_CUST_SELECT %>" OnClick="imgSelect_Click" />
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerAddress %>" /></td><td><asp:TextBox ID="txtCustAddr" runat="server" ReadOnly="true" /></td></tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td>
                <td>
                    <asp:DropDownList ID="ddlCustContactman" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustContactman_SelectedIndexChanged" />
                    <asp:Literal runat="server" Text="<%$ Lang:SETWINDOW_SW_NAME_10020_4 %>" /> <asp:TextBox ID="txtContactmanPhone" runat="server" ReadOnly="true" />
                </td>
            </tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CommunicationMethod %>" /></td><td><asp:DropDownList ID="ddlOfferMeth" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExpectsContact %>" /></td><td><asp:CheckBox ID="chkIsFollowup" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CommunicationContent %>" /></td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CommunicationResult %>" /></td><td><asp:TextBox ID="txtResult" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <uc1:EditInfo ID="EdInfo" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    </form>
</body>
</html>
