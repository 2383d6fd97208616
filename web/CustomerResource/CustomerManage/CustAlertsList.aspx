<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_CustAlertsList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CustAlert %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">var PageTexts = { confirm: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Confirm") %>', warn: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Warn") %>' };</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvCustAlerts" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvCustAlerts_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                    <ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /><asp:Label ID="CAL_KEY" runat="server" Visible="false" Text='<%# Eval("CAL_KEY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" ImageUrl="~/images/edit.gif" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_AwokeIsAware %>">
                    <ItemTemplate><asp:Image ID="imgShow" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CAL_ALER_TYP_CD" HeaderText="<%$ Lang:SystemSetting_AwokeType %>" />
                <asp:BoundField DataField="CAL_ALER_IND" HeaderText="<%$ Lang:SystemSetting_AwokeIsOrNot %>" />
                <asp:BoundField DataField="CAL_ALER_EXPLAIN" HeaderText="<%$ Lang:DOCUMENT_FILEDESCR %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerCustAlerts" runat="server" PageSize="10" OnPageChanged="pagerCustAlerts_PageChanged"></cc1:AspNetPager>
        <asp:Button ID="btnAdd" Text="<%$ Lang:新建 %>" runat="server" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDel_Click" />
        <asp:Button ID="btnCancel" Text="<%$ Lang:COMMON_Button_Close %>" runat="server" />
    </form>
</body>
</html>
