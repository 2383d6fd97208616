<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SelectProduct_sub" %>
<%@ Register Src="~/Usercontrols/GeneralSearchControl.ascx" TagName="GeneralSearchControl" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function returnVal() { window.returnValue = Array.prototype.join.call(arguments, '|'); window.close(); }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfModuleID" runat="server" />
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" /> <asp:DropDownList ID="drpAllSearch" runat="server" AutoPostBack="true"></asp:DropDownList>
            <uc1:GeneralSearchControl ID="GeneralSearchControl1" runat="server" />
            <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
            <ky:KYButton ID="btnAdvancedSearch" runat="server" Text="<%$ Lang:COMMON_Button_CustomQuery %>" />
        </div>
        <div><ky:KYButton ID="btnOKUp" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOK_Click" /></div>
        <ky:KYGridView ID="gvProduct" runat="server" AutoGenerateColumns="false" AllowSorting="true" Width="100%"
            OnRowDataBound="gvProduct_RowDataBound" OnSorting="gvProduct_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'ckbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="ckbSelect" runat="server" />
                        <asp:HiddenField ID="hfStopFG" runat="server" Value='<%# Eval("PORD_STOP_FG") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><ky:KYImageButton ID="editIMG" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PROD_PROD_NO" SortExpression="PROD_PROD_NO" />
                <asp:TemplateField SortExpression="PROD_PROD_NO">
                    <ItemTemplate>
                        <asp:LinkButton ID="Lkbproductno" runat="server" Text='<%# Eval("PROD_PROD_NO") %>' CommandArgument='<%# Eval("PROD_PROD_NO") %>'></asp:LinkButton>
                        <asp:Label ID="Label1" runat="server" Visible="false" Text='<%# Eval("PROD_PROD_NO") %>' ToolTip='<%# Eval("PROD_NAME") %>' />
                        <asp:Label ID="Label2" runat="server" Visible="false" Text='<%# Eval("PROD_UNIT_PRICE") %>' ToolTip='<%# Eval("PROD_UNIT_MEASURE") %>' />
                        <asp:Label ID="Label3" runat="server" Visible="false" Text='<%# Eval("PROD_SPEC") %>' ToolTip='<%# Eval("PROD_SPEC") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PROD_NAME" SortExpression="PROD_NAME" />
                <asp:BoundField DataField="PROD_CLASS_NM" />
                <asp:BoundField DataField="PROD_SPEC" />
                <asp:BoundField DataField="PROD_UNIT_MEASURE" />
                <asp:BoundField DataField="PROD_UNIT_PRICE" SortExpression="PROD_UNIT_PRICE" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pageUser" runat="server" OnPageChanged="pageUser_PageChanged"></cc1:AspNetPager>
        <ky:KYButton ID="btnOK" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOK_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" OnClientClick="window.close();return false;" />
    </form>
</body>
</html>
