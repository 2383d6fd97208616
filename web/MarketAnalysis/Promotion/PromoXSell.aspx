<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Promotion_PromoXSell" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CrossSelling %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_CustName %>" /></td><td><asp:TextBox ID="txtCustName" runat="server" ReadOnly="true" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_CustomerAddress %>" /></td><td><asp:TextBox ID="txtCustAddr" runat="server" ReadOnly="true" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Cust_Import_Col_CCM_NAME %>" /></td><td><asp:DropDownList ID="ddlCustContactman" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustContactman_SelectedIndexChanged" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ContactPhone %>" /></td><td><asp:TextBox ID="txtContactmanPhone" runat="server" ReadOnly="true" /></td>
            </tr>
        </table>
        <asp:GridView ID="gvXSell" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="gvXSell_RowDataBound">
            <PagerSettings Visible="false" />
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" />
                        <asp:Label ID="lblXSELLID" runat="server" Visible="false" Text='<%# Eval("AXS_XSELL_ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CPTG %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnPromName" runat="server" Text='<%# Eval("PRO_PROM_NM") %>' />
                        <asp:Label ID="lblPromID" runat="server" Visible="false" Text='<%# Eval("PRO_PROM_ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="<%$ Lang:产品 %>" DataField="PROD_SHORT_DESC" />
                <asp:TemplateField HeaderText="<%$ Lang:MarketAnalysis_PromotionStatus %>">
                    <ItemTemplate><asp:DropDownList ID="ddlPromStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPromStatus_SelectedIndexChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CODE_DESCR_AXS_REJ_REASON_CD_CAPTION %>">
                    <ItemTemplate><asp:DropDownList ID="ddlRejectReason" runat="server" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagerXsell" runat="server" ShowCustomInfo="true" OnPageChanged="pagerXsell_PageChanged" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingMethod %>" /></td><td><asp:DropDownList ID="ddlOfferMeth" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_FollowedUp %>" /></td><td><asp:CheckBox ID="chkIsFollowup" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ExchangeContent %>" /></td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnAddSalesChance" runat="server" Text="<%$ Lang:COMMON_Markup_NewSalesOpportunity %>" />
        <asp:Button ID="btnCreateTrack" runat="server" Text="<%$ Lang:COMMON_Markup_NewFollowUp %>" />
    </form>
</body>
</html>
