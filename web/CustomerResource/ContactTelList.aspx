<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ContactTelList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
        <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        <ky:KYGridView ID="gvContactTelList" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvContactTelList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:Label ID="lblKey" runat="server" Text='<%# Eval("CPH_KEY") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CPH_CUST_KEY") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnTelTypeName" runat="server" Text='<%# Eval("TEL_TYPE_NAME") %>' OnClick="lbtnTelTypeName_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CPH_PHONE_AREA_CD" />
                <asp:BoundField DataField="CPH_PHONE_NO" />
                <asp:BoundField DataField="CPH_PHONE_EXT" />
            </Columns>
        </ky:KYGridView>
        <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
