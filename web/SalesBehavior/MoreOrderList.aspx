<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_MoreOrderList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYGridView ID="gvBusinessInfo" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvBusinessInfo_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'ckbSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="ckbSelect" runat="server" />
                        <asp:Label ID="ORDERSTATUS" runat="server" style="display:none" Text='<%# Eval("SO_ORDER_STATUS") %>' />
                        <asp:Label ID="lblAuditStatus" runat="server" style="display:none" Text='<%# Eval("SO_AUDIT_STATUS") %>' />
                        <asp:Label ID="lblSRStatus" runat="server" style="display:none" Text='<%# Eval("SRF_STATUS") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><ky:KYImageButton ID="KYImageButton1" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="KYImageButton1_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnOrderNo" runat="server" Text='<%# Eval("SO_ORDER_NO") %>' OnClick="lbtnCustomerName_Click" />
                        <asp:Image ID="imgRmk" runat="server" ImageUrl="~/images/warn.gif" Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SO_ORDER_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="OrderStatus_lanKey" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
        <div>
            <ky:KYButton ID="btnNew" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnNew_Click" />
            <ky:KYButton ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
        </div>
    </form>
</body>
</html>
