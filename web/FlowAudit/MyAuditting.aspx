<%@ Page Language="C#" AutoEventWireup="true" Inherits="FlowAudit_MyAuditting" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:SMENUFUNC_MENUTEXT_5703 %>" /></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="btnDisplay" runat="server"></div>
        <table>
            <tr>
                <td id="condition" runat="server">
                    <ky:KYlabel ID="lblNo" runat="server" Lankey="FlowAudit_AuditObjectKey"></ky:KYlabel><asp:TextBox ID="txtNo" runat="server"></asp:TextBox>
                    <ky:KYlabel ID="KYlabel2" runat="server" Lankey="FlowAudit_AuditStatus"></ky:KYlabel><asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
                    <ky:KYlabel ID="KYlabel3" runat="server" Lankey="COMMON_EditInfo_CreateDT"></ky:KYlabel><ky:MinDate ID="txtStart" runat="server" /> - <ky:MaxDate ID="txtEnd" runat="server" />
                    <ky:KYlabel ID="KYlabel4" runat="server" Lankey="FlowAudit_AuditObjectType"></ky:KYlabel><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList>
                    <ky:KYlabel ID="lblProposer" runat="server" Lankey="FlowAudit_OBJ_Proposer"></ky:KYlabel><asp:TextBox ID="txtProposer" runat="server"></asp:TextBox>
                    <ky:KYButton ID="btnSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btnSearch_Click" />
                    <ky:KYButton ID="Reset1" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" />
                </td>
            </tr>
        </table>
        <ky:KYGridView ID="gvMyAddAudit" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnRowDataBound="gvMyAddAudit_RowDataBound" OnSorting="gvMyAddAudit_Sorting" OnRowCommand="gvMyAddAudit_RowCommand">
            <Columns>
                <asp:BoundField DataField="AU_REL_TYP_NM" SortExpression="AU_REL_TYP_CD" />
                <asp:TemplateField SortExpression="AU_REL_KEY">
                    <ItemTemplate><asp:LinkButton ID="lbtnTitle" runat="server" Text='<%# Eval("AU_REL_KEY") %>' CommandArgument='<%# Eval("AU_REL_TYP_CD") %>'></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AU_CREATE_DT" SortExpression="AU_CREATE_DT" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:BoundField DataField="AU_STAT_NM" SortExpression="AU_STAT_CD" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lkbtnNode" runat="server" Text='<%# Eval("FP_NM") %>' CommandArgument='<%# Eval("AU_FLOW_KEY") %>'></asp:LinkButton>
                        <asp:HiddenField ID="hidNode" runat="server" Value='<%# Eval("AU_FP_KEY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnbRecord" runat="server" Text="<%$ Lang:FlowAudit_AuditRecord %>" CommandArgument='<%# Eval("AU_KEY") %>'></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnbToAudit" runat="server" Text="<%$ Lang:Check %>" CommandName="auditing" CommandArgument='<%# Eval("AD_KEY") %>'></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </ky:KYGridView>
        <cc1:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged"></cc1:AspNetPager>
        <input type="hidden" id="hfSortField" runat="server" /><input type="hidden" id="hfSortDirection" runat="server" /><input type="hidden" id="hfRmk" runat="server" />
    </form>
</body>
</html>
