<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Complain_Complain" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_3151 %>" /></title>
    <script type="text/javascript">
        function DisplayControl(id, hiddenId) {
            var row = document.getElementById(id), flag = document.getElementById(hiddenId);
            var show = flag.value != "1";
            row.style.display = show ? "" : "none";
            flag.value = show ? "1" : "0";
        }
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_ComplainType %>" /></td><td><asp:DropDownList ID="ddlCompType" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ComplaintStartTime %>" /></td><td><asp:TextBox ID="txtStartTime" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ComplaintEndTime %>" /></td>
                <td>
                    <asp:TextBox ID="txtEndTime" runat="server" />
                    <asp:CompareValidator ID="cbDate" runat="server" ControlToValidate="txtEndTime" ControlToCompare="txtStartTime" Operator="GreaterThanEqual" Type="Date" EnableClientScript="false" />
                </td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RequestProcessing %>" /></td>
                <td>
                    <asp:DropDownList ID="ddlIsRequest" runat="server">
                        <asp:ListItem Value="2" Text="" />
                        <asp:ListItem Value="1" Text="<%$ Lang:是 %>" />
                        <asp:ListItem Value="0" Text="<%$ Lang:否 %>" />
                    </asp:DropDownList>
                </td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Processed %>" /></td>
                <td>
                    <asp:DropDownList ID="ddlIsDeal" runat="server">
                        <asp:ListItem Value="2" Text="" />
                        <asp:ListItem Value="1" Text="<%$ Lang:是 %>" />
                        <asp:ListItem Value="0" Text="<%$ Lang:否 %>" />
                    </asp:DropDownList>
                </td>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_UrgencyLevel %>" /></td><td><asp:DropDownList ID="ddlUrgencyType" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ComplaintStatus %>" /></td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td>
            </tr>
            <tr id="moreCondition" runat="server" style="display:none">
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_dealWith %>" /></td>
                <td><asp:TextBox ID="txtProcesser" runat="server" /><asp:ImageButton ID="imgProcesser" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelect_Click" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_EditInfo_CreateBy %>" /></td>
                <td><asp:TextBox ID="txtCreater" runat="server" /><asp:ImageButton ID="imgCreater" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelect_Click" /></td>
                <td id="opsti" runat="server"><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProductComplainedAbout %>" /></td>
                <td><asp:TextBox ID="txtProduct" runat="server" /><asp:HiddenField ID="hfProductID" runat="server" /><asp:ImageButton ID="imgSelectProduct" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_PROD_SELECT %>" OnClick="imgSelectProduct_Click" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_PersonComplainedAbout %>" /></td>
                <td><asp:TextBox ID="txtCompPerson" runat="server" /><asp:ImageButton ID="imgPerson" runat="server" ImageUrl="~/images/search.gif" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" OnClick="imgSelect_Click" /></td>
            </tr>
        </table>
        <asp:HiddenField ID="hfMoreCondition" runat="server" Value="0" />
        <asp:HiddenField ID="hidFieldPageIndex" runat="server" />
        <asp:Button ID="btnPostBask" runat="server" style="display:none" OnClick="btnPostBask_Click" />
        <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="Button1_Click" />
        <asp:Button ID="btnClear" runat="server" Text="<%$ Lang:COMMON_Button_Empty %>" OnClick="btnClear_Click" />
        <asp:Button ID="btnMoreCondition" runat="server" Text="<%$ Lang:COMMON_Markup_MoreConditions %>" />
        <asp:GridView ID="grList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="grList_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbItem" runat="server" /><asp:Label ID="lblNO" runat="server" Visible="false" Text='<%# Eval("CCMP_CCMP_NO") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="imgEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="imgEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:CustomerService_ComplaintNo %>" DataField="CCMP_CCMP_NO" />
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_CustName %>">
                    <ItemTemplate><%# Eval("CUS_NM_LINE") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:CustomerService_ComplainType %>" DataField="CCMP_TYPE_CD_DESCR" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_PersonComplainedAbout %>" DataField="OBJECT_NAME" />
                <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_UrgencyLevel %>" DataField="CCN_EMER_CD_DESCR" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_RequestProcessing %>" DataField="NEED_REQUEST" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_Processed %>" DataField="HAS_DEAL" />
                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_ComplaintStartTime %>" DataField="CCMP_CREATE_DT" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" PageSize="10" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged" />
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:COMMON_Markup_NewCustomerComplaint %>" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="Button3_Click" />
        <input id="btnPrint" type="button" runat="server" value="<%$ Lang:COMMON_Button_Print %>" />
    </form>
</body>
</html>
