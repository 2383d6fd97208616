<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_CustomerRequirementList_sub" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfLoad" runat="server" Value="0" />
        <input id="hfSortField" runat="server" type="hidden" />
        <input id="hfSortDirection" runat="server" type="hidden" value="0" />
        <div>
            <ky:KYlabel ID="lblSubject" runat="server" Lankey="SalesBehavior_lblSubject" />
            <asp:TextBox ID="txtSubject" runat="server" />
            <ky:KYlabel ID="lblLevel" runat="server" Lankey="SalesBehavior_UrgencyLevel" />
            <asp:DropDownList ID="ddlLevel" runat="server" />
            <ky:KYlabel ID="lblRecorder" runat="server" Lankey="SalesBehavior_lblrecorder" />
            <asp:TextBox ID="txtrecorder" runat="server" />
            <ky:KYImageButton ID="btnrecorder" runat="server" ImageUrl="~/images/search.gif" OnClick="btnrecorder_Click" AlternateText="<%$ Lang:COMMON_LABEL_EMP_SELECT %>" />
            <ky:KYlabel ID="lblQuestionTime" runat="server" Lankey="SalesBehavior_QuestionTime" />
            <ky:DatePicker ID="txtQuestionTime1" runat="server" /> - <ky:DatePicker ID="txtQuestionTime2" runat="server" />
            <ky:KYButton ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
            <ky:KYButton ID="btnClear" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" />
        </div>
        <ky:KYGridView ID="gvrequ" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvrequ_RowDataBound" OnSorting="gvrequ_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chbSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><ky:KYImageButton ID="editbt" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="editbt_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="lblKey" runat="server" style="display:none" Text='<%# Eval("SCQ_KEY") %>' />
                        <asp:Label ID="lblStatus" runat="server" style="display:none" Text='<%# Eval("SCQ_QUEST_STATUS_CD") %>' />
                        <asp:Label ID="lblSRStatus" runat="server" style="display:none" Text='<%# Eval("SRF_STATUS") %>' />
                        <asp:Label ID="lblRel" runat="server" style="display:none" Text='<%# Eval("REL") %>' />
                        <asp:Label ID="lblCustKey" runat="server" style="display:none" Text='<%# Eval("SCQ_CUST_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="SCQ_QUEST_TITLE">
                    <ItemTemplate><asp:LinkButton ID="lbnTitle" runat="server" Text='<%# Eval("SCQ_QUEST_TITLE") %>' OnClick="lbnTitle_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="LEVEL_DESC" SortExpression="SCQ_QUEST_LEVEL_CD" />
                <asp:BoundField DataField="SCQ_LAST_DEAL_DT" SortExpression="SCQ_LAST_DEAL_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:BoundField DataField="STATUS_DESC" SortExpression="SCQ_QUEST_STATUS_CD" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
        <cc1:AspNetPager ID="pagerQuestion" runat="server" OnPageChanged="pagerQuestion_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
