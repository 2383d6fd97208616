<%@ Page Language="C#" AutoEventWireup="true" Inherits="UI.CustomerResource_CustomerManage_CustOtherNameList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CustOtherName %>" /></title>
    <script type="text/javascript">
        // 名称类别的链接：打开该名称的查看页 (个人客户 CustOtherNameInfo，非个人 CustNPOtherNameInfo)
        function ViewOtherName(cnKey, custType, custKey) {
            var page = custType == 1 ? 'CustOtherNameInfo.aspx' : 'CustNPOtherNameInfo.aspx';
            window.showModalDialog('../../ModalDialogFrame.aspx?title=COMMON_Title_CustOtherName&linkPath=CustomerResource/CustomerManage/' + page + '&Type=VIEW&CNKEY=' + cnKey + '&CustKey=' + encodeURIComponent(custKey), window, 'dialogWidth:300px;dialogHeight:300px;');
        }
    </script>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">var PageTexts = { confirm: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Confirm") %>', warn: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Warn") %>' };</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvCustOtherName" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="gvCustOtherName_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                    <ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /><asp:Label ID="CN_KEY" runat="server" Visible="false" Text='<%# Eval("CN_KEY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" ImageUrl="~/images/edit.gif" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_Type %>">
                    <ItemTemplate><asp:Label ID="lblNameType" runat="server" Text='<%# Eval("CUS_NM_TYP") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CN_CUS_NAME_LINE" HeaderText="<%$ Lang:CustomerResource_CustName %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerCustOtherName" runat="server" PageSize="10" OnPageChanged="pagerCustOtherName_PageChanged"></cc1:AspNetPager>
        <asp:Button ID="btnAdd" Text="<%$ Lang:新建 %>" runat="server" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDel_Click" />
        <asp:Button ID="btnCancel" Text="<%$ Lang:COMMON_Button_Close %>" runat="server" />
    </form>
</body>
</html>
