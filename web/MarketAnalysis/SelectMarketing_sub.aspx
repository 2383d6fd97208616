<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_SelectMarketing_sub" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
    <script type="text/javascript">
        function returnVal() { window.returnValue = Array.prototype.join.call(arguments, '|'); window.close(); }
    </script>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerService_No %>" /></td><td><asp:TextBox ID="txtMarketNo" runat="server"></asp:TextBox></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Name %>" /></td><td><asp:TextBox ID="txtMarketName" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><ky:MinDate ID="txtStartDT" runat="server" /><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RangeTo %>" /><ky:MaxDate ID="txtEndDT" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /></td><td><ky:MinDate ID="txtStartDT2" runat="server" /><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_RangeTo %>" /><ky:MaxDate ID="txtEndDT2" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Status %>" /></td><td><asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Type %>" /></td><td><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList>
                    <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" /></td>
            </tr>
        </table>
        <ky:KYGridView ID="gvList" runat="server" AutoGenerateColumns="false" Width="100%" OnRowDataBound="gvList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnKey" runat="server" Text='<%# Eval("MKT_KEY") %>'></asp:LinkButton>
                        <asp:HiddenField ID="hfStatus" runat="server" Value='<%# Eval("MKT_STATUS_CD") %>' />
                        <asp:HiddenField ID="hfName" runat="server" Value='<%# Eval("MKT_NAME") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MKT_NAME" />
                <asp:BoundField DataField="MKT_BEGIN_DATE" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="MKT_END_DATE" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="MKT_PRINCIPAL_NM" />
                <asp:BoundField DataField="MKT_STATUS_NM" />
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pageUser" runat="server" OnPageChanged="pageUser_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
