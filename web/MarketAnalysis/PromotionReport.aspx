<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_PromotionReport" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <ky:KYlabel ID="lblTitle" runat="server" Lankey="MarketAnalysis_AnalysisPromotion"></ky:KYlabel>
        <div>
            <ky:KYlabel ID="KYlabel1" runat="server" Lankey="Studio_StartDate"></ky:KYlabel><asp:Label ID="lblStartDate" runat="server"></asp:Label>
            <ky:KYlabel ID="KYlabel2" runat="server" Lankey="MarketAnalysis_EndDate"></ky:KYlabel><asp:Label ID="lblEndDate" runat="server"></asp:Label>
        </div>
        <ky:KYGridView ID="gvAnalysisList" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvAnalysisList_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:Label ID="lblNo" runat="server"></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lbtnCustGroupName" runat="server" Text='<%# Eval("CustGroupName") %>' CommandArgument='<%# Eval("CustGroupKey") %>' OnClick="lbtnCustGroupName_Click"></asp:LinkButton></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="CustXsellCount" />
                <asp:BoundField DataField="JCL" />
                <asp:BoundField DataField="CJL" />
            </Columns>
        </ky:KYGridView>
        <ky:KYButton ID="btnPrint" runat="server" Text="<%$ Lang:COMMON_Button_Print %>" OnClick="btnPrint_Click" />
    </form>
</body>
</html>
