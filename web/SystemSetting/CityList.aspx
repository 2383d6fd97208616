<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_CityList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Country %>" /> <asp:DropDownList ID="ddlCountry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCountry_SelectedIndexChanged" />
            <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Province %>" /> <asp:DropDownList ID="ddlProvince" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProvince_SelectedIndexChanged" />
            <asp:Button ID="btnNewUp" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnNew_Click" />
            <asp:Button ID="btnDeleteUp" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
            <asp:ImageButton ID="ibtnUp" runat="server" ImageUrl="~/images/up.gif" AlternateText="<%$ Lang:COMMON_Button_MoveUp %>" />
            <asp:ImageButton ID="ibtnDown" runat="server" ImageUrl="~/images/down.gif" AlternateText="<%$ Lang:COMMON_Button_MoveDown %>" />
            <asp:HiddenField ID="hfCurrentID" runat="server" />
            <asp:HiddenField ID="hfRefeshGv" runat="server" Value="0" />
        </div>
        <div id="cityListHeader">
            <asp:GridView ID="gdvCityList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false" OnRowDataBound="gdvCityList_RowDataBound">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:CheckBox ID="chkSelect" runat="server" />
                            <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" OnClick="ibtnEdit_Click" AlternateText="<%$ Lang:COMMON_Button_Edit %>" />
                            <asp:Label ID="lblCityID" runat="server" Text='<%# Eval("CITY_ID") %>' style="display:none" />
                            <asp:Label ID="lblCityLanID" runat="server" Text='<%# Eval("CITY") %>' style="display:none" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
        <cc1:AspNetPager ID="pagerItem" runat="server" ShowCustomInfo="true" OnPageChanged="pagerItem_PageChanged" />
        <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnNew_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
    </form>
</body>
</html>
