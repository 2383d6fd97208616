<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_CreateOrEditPromotion" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../WdatePicker/WdatePicker.js"></script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
    <script type="text/javascript">var PageTexts = { warn: '<%= GetMutillanguageForScript("COMMON_Message_Select_Warn") %>' };</script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server" visible="false"><ky:KYHyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></ky:KYHyperLink></div>
        <table>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_PromotionName %>" /></td><td><asp:TextBox ID="txtPromotionName" runat="server" MaxLength="40"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><ky:DatePicker ID="txtStartDate" runat="server" /></td>
                <td><asp:Literal runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>" /></td><td><ky:DatePicker ID="txtEndDate" runat="server" /></td>
            </tr>
            <tr id="trExecDate" runat="server" visible="false">
                <td><asp:Literal runat="server" Text="<%$ Lang:Studio_StartDate %>" /></td><td><asp:TextBox ID="txtExecStartDate" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblExecEndDate" runat="server" Text="<%$ Lang:MarketAnalysis_EndDate %>"></asp:Label></td><td><asp:TextBox ID="txtExecEndDate" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Description %>" /></td><td colspan="3"><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" MaxLength="500"></asp:TextBox></td>
            </tr>
            <tr id="trIsTest" runat="server">
                <td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_TrialRun %>" /></td>
                <td>
                    <asp:RadioButtonList ID="rblIsTest" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblIsTest_SelectedIndexChanged">
                        <asp:ListItem Value="1"></asp:ListItem>
                        <asp:ListItem Value="0" Selected="True"></asp:ListItem>
                    </asp:RadioButtonList>
                </td>
            </tr>
        </table>
        <div>
            <ky:KYButton ID="btnAddProduct" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAddProduct_Click" />
            <ky:KYButton ID="btnRemoveProduct" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnRemoveProduct_Click" />
        </div>
        <ky:KYGridView ID="gvProductList" runat="server" AutoGenerateColumns="false" Width="100%" OnRowDataBound="gvProductList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnProductNo" runat="server" Text='<%# Eval("PROD_PROD_NO") %>' CommandArgument='<%# Eval("PROD_PROD_NO") %>' OnClick="lbtnProductNo_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PROD_NAME" />
                <asp:BoundField DataField="PROD_SPEC" />
                <asp:BoundField DataField="PROD_UNIT_NAME" />
                <asp:BoundField DataField="PROD_UNIT_PRICE" DataFormatString="{0:N2}" />
            </Columns>
        </ky:KYGridView>
        <div>
            <ky:KYButton ID="btnAddCustGroup" runat="server" Text="<%$ Lang:新增 %>" OnClick="btnAddCustGroup_Click" />
            <ky:KYButton ID="btnRemoveCustGroup" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnRemoveCustGroup_Click" />
        </div>
        <ky:KYGridView ID="gvCustGroupList" runat="server" AutoGenerateColumns="false" Width="100%" OnRowDataBound="gvCustGroupList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAllGroup" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hdfTestStatusCD" runat="server" Value='<%# Eval("TestStatusCD") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" CommandArgument='<%# Eval("RowGuid") %>' OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtnCustomerGroupName" runat="server" Text='<%# Eval("CustGroup.CG_GRP_DESC") %>' CommandArgument='<%# Eval("CustGroup.CG_CUST_GRP_KEY") %>' OnClick="lbtnCustomerGroupName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><%# Eval("CustGroup.CG_CUST_GRP_CNT") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblTestPercent" runat="server" Text='<%# Eval("TestPercent") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblTestQty" runat="server" Text='<%# Eval("TestQty") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblStartDate" runat="server" Text='<%# FormatDate(Eval("StartDate")) %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblEndDate" runat="server" Text='<%# FormatDate(Eval("EndDate")) %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="TestStatus" />
            </Columns>
        </ky:KYGridView>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <asp:Label ID="lbl_tips" runat="server" style="display:none"></asp:Label>
        <asp:HiddenField ID="hdfMessage1" runat="server" />
        <asp:HiddenField ID="hdfMessage2" runat="server" />
        <asp:HiddenField ID="hdfMessage3" runat="server" />
        <asp:HiddenField ID="hdfMessage4" runat="server" />
        <div>
            <ky:KYButton ID="btnExcuteTest" runat="server" Text="<%$ Lang:COMMON_Markup_TrialRun %>" OnClick="btnExcuteTest_Click" />
            <ky:KYButton ID="btnEndTest" runat="server" Text="<%$ Lang:COMMON_Markup_StopTrialRun %>" OnClick="btnEndTest_Click" />
            <ky:KYButton ID="btnExcute_sub" runat="server" Text="<%$ Lang:执行 %>" OnClick="btnExcute_Click" />
            <ky:KYButton ID="btnEndExcute" runat="server" Text="<%$ Lang:终止 %>" OnClick="btnEndExcute_Click" />
            <ky:KYButton ID="btnAnalysis" runat="server" Text="<%$ Lang:MarketAnalysis_AnalysisPromotion %>" OnClick="btnAnalysis_Click" />
            <ky:KYButton ID="btnViewRelateCust" runat="server" Text="<%$ Lang:客户 %>" OnClick="btnViewRelateCust_Click" />
            <ky:KYButton ID="btnSendEmail_sub" runat="server" Text="<%$ Lang:邮件 %>" OnClick="btnSendEmail_Click" />
            <ky:KYButton ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <ky:KYButton ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
        </div>
    </form>
</body>
</html>
