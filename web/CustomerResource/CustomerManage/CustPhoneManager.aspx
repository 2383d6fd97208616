<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_CustPhoneManager" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustomerTel %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidFieldPageIndex" runat="server" />
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <asp:Button ID="btnPostBask" runat="server" style="display:none" OnClick="btnPostBask_Click" />
        <asp:GridView ID="grList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="grList_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                    <ItemTemplate><asp:CheckBox ID="cbItem" runat="server" /><asp:Label ID="lblNO" runat="server" Visible="false" Text='<%# Eval("CPH_KEY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
                    <ItemTemplate><asp:ImageButton ID="imgEdit" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" ImageUrl="~/images/edit.gif" OnClick="imgEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerResource_TelNo %>">
                    <ItemTemplate><asp:HyperLink ID="hlDetails" runat="server" Text='<%# Eval("CPH_PHONE_NO") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CPH_TYP_CD_NAME" HeaderText="<%$ Lang:CustomerResource_PhoneType %>" />
                <asp:BoundField DataField="CPH_PHONE_CNTRY" HeaderText="<%$ Lang:SystemSetting_CountryCode %>" />
                <asp:BoundField DataField="CPH_PHONE_AREA_CD" HeaderText="<%$ Lang:CustomerResource_AreaCode %>" />
                <asp:BoundField DataField="CPH_PHONE_EXT" HeaderText="<%$ Lang:CustomerResource_ExtNo %>" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerItem" runat="server" PageSize="10" OnPageChanged="pagerItem_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
