<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_MoreCommunicateList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYGridView ID="gvCommunicat" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvCommunicat_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfCCKey" runat="server" Value='<%# Eval("CC_KEY") %>' />
                        <asp:HiddenField ID="hfCustKey" runat="server" Value='<%# Eval("CC_CUST_KEY") %>' />
                        <asp:HiddenField ID="hfCreater" runat="server" Value='<%# Eval("CC_CREATE_BY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnTitle" runat="server" Text='<%# Eval("CC_TITLE") %>' OnClick="lbtnTitle_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CUS_NM_LINE" />
                <asp:BoundField DataField="CC_METHOD" />
                <asp:BoundField DataField="CC_FOLLOWUP" />
                <asp:BoundField DataField="EMP_NAME" />
                <asp:BoundField DataField="CC_COMMU_DT" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
        <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <ky:KYButton ID="btnDel" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDel_Click" />
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
