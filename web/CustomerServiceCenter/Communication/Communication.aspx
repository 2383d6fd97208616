<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Communication_Communication" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:KHGT %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CommunicationMethod %>" /></td><td><asp:DropDownList ID="ddlMethod" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExpectsContact %>" /></td>
                <td>
                    <asp:DropDownList ID="ddlRequestAnswer" runat="server">
                        <asp:ListItem Value="" Text="" />
                        <asp:ListItem Value="1" Text="<%$ Lang:是 %>" />
                        <asp:ListItem Value="0" Text="<%$ Lang:否 %>" />
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CommunicationStartTime %>" /></td><td><asp:TextBox ID="txtRequestStartDate" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CommunicationEndTime %>" /></td><td><asp:TextBox ID="txtRequestEndDate" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /></td>
                <td>
                    <asp:TextBox ID="txtCreatedBy" runat="server" />
                    <asp:HiddenField ID="hfCreatedBy" runat="server" />
                    <asp:ImageButton ID="ibtnSearchCreatedby" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="ibtnSearchCreatedby_Click" />
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CommunicationContent %>" /></td><td><asp:TextBox ID="txtContent" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CommunicationResult %>" /></td><td><asp:TextBox ID="txtResult" runat="server" /></td>
            </tr>
        </table>
        <asp:Button ID="btnQuery" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnQuery_Click" />
        <asp:Button ID="btnClear" runat="server" Text="<%$ Lang:COMMON_Button_Empty %>" OnClick="btnClear_Click" />
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomerCommunication %>" OnClick="btnNew_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" />
        <asp:Button ID="btnPostBask" runat="server" style="display:none" />
        <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvList_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkHeader" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_No %>">
                    <ItemTemplate><asp:LinkButton ID="lbtnKey" runat="server" Text='<%# Eval("CCMM_KEY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_CustName %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnCustomerName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' />
                        <asp:Label ID="lblCustKey" runat="server" Visible="false" Text='<%# Eval("CCMM_CUST_KEY") %>' />
                        <asp:Label ID="lblCustType" runat="server" Visible="false" Text='<%# Eval("CUS_TYP_CD") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_CommunicationMethod %>" DataField="CCMM_METHOD_CD" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ExpectsContact %>" DataField="CCMM_ISFOLLOWUP" />
                <asp:BoundField HeaderText="<%$ Lang:DOCUMENT_FILEDATE %>" DataField="CCMM_CREATE_DT" />
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_EditInfo_CreateBy %>">
                    <ItemTemplate>
                        <%# Eval("EMP_NAME") %>
                        <asp:Label ID="lblCreateby" runat="server" Visible="false" Text='<%# Eval("CCMM_CREATE_BY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_CommunicationContent %>" DataField="CCMM_CONTENT" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_CommunicationResult %>" DataField="CCMM_RESULT" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged" />
        <asp:HiddenField ID="hidFieldPageIndex" runat="server" />
    </form>
</body>
</html>
