<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Promotion_PromoXsellDetail" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_CrossSelling %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
    <script type="text/javascript">
        function saveClose() {
            window.returnValue = 1;
            window.close();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CPTG %>" /></td><td id="tdPromoName" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:产品 %>" /></td><td id="tdProdName" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_StartTime %>" /></td><td id="tdStartDT" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_EndTime %>" /></td><td id="tdEndDT" runat="server"></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_PromotionStatus %>" /></td><td><asp:DropDownList ID="ddlStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStatus_SelectedIndexChanged" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CODE_DESCR_AXS_REJ_REASON_CD_CAPTION %>" /></td><td><asp:DropDownList ID="ddlRej" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_ProcessingMethod %>" /></td><td><asp:DropDownList ID="ddlOfferMethod" runat="server" /></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Remark %>" /></td><td><asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <input id="btnClose" runat="server" type="button" value="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
