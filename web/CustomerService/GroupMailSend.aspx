<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerService_GroupMailSend" %>
<%@ Register Src="~/Usercontrols/GeneralSearchControl.ascx" TagName="GeneralSearchControl" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // 取消“全选”回传后 (chkHeader_all_CheckedChanged 已清空收件人 txt_Keeping_email)：清单 gridId 里 ID 含 boxName 的勾选框都取消
        function CheckAllNoWithcheckBoxName(gridId, boxName) {
            var boxes = document.getElementById(gridId).getElementsByTagName('input');
            for (var i = 0; i < boxes.length; i++) {
                if (boxes[i].type == 'checkbox' && boxes[i].id.indexOf(boxName) >= 0) boxes[i].checked = false;
            }
        }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body onload="keepingSelectOption()">
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:HiddenField ID="hfModuleID" runat="server" />
        <asp:HiddenField ID="hfShow" runat="server" />
        <asp:HiddenField ID="hfd_tips" runat="server" />
        <asp:HiddenField ID="hfd_tips_total" runat="server" />
        <asp:HiddenField ID="hfd_deleteTip" runat="server" />
        <asp:HiddenField ID="hfFileExist" runat="server" />
        <asp:HiddenField ID="hfDelete" runat="server" />
        <asp:HiddenField ID="hiddisplay" runat="server" />
        <asp:HiddenField ID="txt_Keeping_email" runat="server" />
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <asp:GridView ID="gvCustList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvCustList_RowDataBound" OnSorting="gvCustList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkHeader_all" runat="server" AutoPostBack="true" OnCheckedChanged="chkHeader_all_CheckedChanged" /></HeaderTemplate>
                    <ItemTemplate>
                        <input id="chkSelect" runat="server" type="checkbox" value='<%# Eval("CCM_KEY") + "{|$^" + Eval("CCM_EMAIL") %>' />
                        <input id="hfd_CustKey" runat="server" type="hidden" value='<%# Eval("CUST_KEY") %>' />
                        <asp:HiddenField ID="hfd_Accept_type" runat="server" Value='<%# Eval("CCM_ACCEPT_EMAIL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><%# Eval("CUS_NM_LINE") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CCM_NAME">
                    <ItemTemplate><%# Eval("CCM_NAME") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CCM_EMAIL">
                    <ItemTemplate><asp:Label ID="lblPhone" runat="server" Text='<%# Eval("CCM_EMAIL") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><%# getState(Eval("CCM_ACCEPT_EMAIL").ToString()) %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pageCustomer" runat="server" OnPageChanged="pageCustomer_PageChanged"></cc1:AspNetPager>
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Subject %>" /> <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox><img id="tips1" runat="server" alt="" src="~/images/Warn.gif" />
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_MailContent %>" /> <asp:TextBox ID="txtSMSContent" runat="server" TextMode="MultiLine"></asp:TextBox><img id="tips2" runat="server" alt="" src="~/images/Warn.gif" /><img id="tips3" runat="server" alt="" src="~/images/Warn.gif" />
        </div>
        <div>
            <asp:Literal ID="ltAttach" runat="server"></asp:Literal>
            <asp:FileUpload ID="RelatedFile" runat="server" />
            <asp:Button ID="btnUpload" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btnUpload_Click" />
            <asp:Label ID="filelen" runat="server"></asp:Label>
            <asp:Label ID="lblFileUp" runat="server"></asp:Label>
        </div>
        <asp:GridView ID="gvRequirementInfo" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvRequirementInfo_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblKey" runat="server" Text='<%# Eval("AT_ID") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><%# Eval("AT_FILE_NAME") %> <asp:LinkButton ID="lbtdelete" runat="server" CommandName="Delete" OnClick="lbtdelete_Click" Text="<%$ Lang:删除 %>"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btn_SendEmail_sub" runat="server" Text="<%$ Lang:COMMON_Button_Send %>" OnClick="btn_SendEmail_Click" />
            <asp:Label ID="lbl_tips" runat="server"></asp:Label>
            <asp:Label ID="lbl_msg" runat="server"></asp:Label>
        </div>
    </form>
</body>
</html>
