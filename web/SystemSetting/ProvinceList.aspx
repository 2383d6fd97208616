<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ProvinceList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Country %>" /> <asp:DropDownList ID="ddlCountry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCountry_SelectedIndexChanged" />
    <asp:HiddenField ID="hfCurrentID" runat="server" />
    <asp:HiddenField ID="hfRefeshGv" runat="server" Value="0" />
    <asp:ImageButton ID="ibtnUp" runat="server" ImageUrl="~/images/up.gif" AlternateText="<%$ Lang:COMMON_Button_MoveUp %>" />
    <asp:ImageButton ID="ibtnDown" runat="server" ImageUrl="~/images/down.gif" AlternateText="<%$ Lang:COMMON_Button_MoveDown %>" />
    <asp:Button ID="btnNewUp" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
    <asp:Button ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
    <div id="provinceListHeader">
    <asp:GridView ID="gdvProvinceList" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="gdvProvinceList_RowDataBound">
        <PagerSettings Visible="false" />
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="<%$ Lang:CustomerService_No %>">
                <ItemTemplate><asp:Label ID="lblProvinceID" runat="server" Text='<%# Eval("PROVINCE_ID") %>' /><asp:Label ID="lblProvinceLanID" runat="server" Text='<%# Eval("PROVINCE") %>' Visible="false" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" OnClick="ibtnEdit_Click" AlternateText="<%$ Lang:COMMON_Button_Edit %>" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </div>
    <cc1:AspNetPager ID="pagerItem" runat="server" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged" />
    <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
    </form>
</body>
</html>
