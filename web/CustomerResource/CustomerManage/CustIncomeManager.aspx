<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_CustIncomeManager" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:COMMON_Title_Untitled %>" /></title>
    <script type="text/javascript" src="../../js/PageFunctions.js"></script>
</head>
<body style="height:378px;">
    <form id="form1" runat="server">
        <div>
            <table border="0" cellpadding="0" cellspacing="0" style="width: 100%; height: auto; margin-top:10px">
                <tr>
                    <td>
                        <asp:GridView ID="grList" runat="server" AllowPaging="False" PageSize="7" AllowSorting="True"
                            Width="100%" AutoGenerateColumns="False" CssClass="gridView" BorderColor="#C8C8C8" BorderStyle="Solid" BorderWidth="1px" BackColor="White" BorderRadius="4px" EnableModelValidation="True" 
                            OnRowDataBound="grList_RowDataBound">
                            <PagerStyle HorizontalAlign="Center" />
                            <Columns>
                                <asp:TemplateField HeaderText="<%$ Lang:COMMON_NO. %>">
                                    <ItemTemplate>
                                        <asp:Label ID="lblSerail" runat="server" Text="<%#Container.DataItemIndex+1 %>"></asp:Label>
                                    </ItemTemplate>
                                </asp:TemplateField>
                                <asp:TemplateField>
                                    <HeaderTemplate>
                                        <input id="chkAll" onclick="doCheckAll(this,'cbItem');" type="checkbox" />
                                    </HeaderTemplate>
                                    <ItemTemplate>
                                        <asp:Label ID="lblNO" runat="server" Text='<%# Bind("CI_KEY") %>' Visible="False"></asp:Label>
                                        <div align="center">
                                            <asp:CheckBox ID="cbItem" runat="server" />
                                        </div>
                                    </ItemTemplate>
                                </asp:TemplateField>
                                
                                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_IncomeType %>">
                                    <ItemTemplate>
                                        <asp:Label ID="lbCustName" runat="server" Width="100%" Text='<%#GetMutillanguage(Eval("CI_INC_TYP_CD_NAME").ToString())%>'
                                            ToolTip='<%#GetMutillanguage(Eval("CI_INC_TYP_CD_NAME").ToString())%>'></asp:Label>
                                    </ItemTemplate>
                                </asp:TemplateField>
                                
                                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_CustomerIncome10000 %>">
                                    <ItemTemplate>
                                        <asp:Label Width="100%" ID="lbIncome" runat="server" Text='<%#Eval("CI_INC_TOT_AMT")%>'></asp:Label>
                                    </ItemTemplate>
                                </asp:TemplateField>
                                
                                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Markup_UpdateDate %>">
                                    <ItemTemplate>
                                        <asp:Label Width="100%" ID="lbStartTime" runat="server" Text='<%#Eval("CI_LST_MAINT_DT")%>'></asp:Label>
                                    </ItemTemplate>
                                </asp:TemplateField>
                                
                                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_QueryDate %>" DataField="CI_INC_EFF_DT" DataFormatString="{0:d}" />
                                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_CustomerAgentNo %>" DataField="CI_CUST_KEY" Visible="false" >
                                    <ItemStyle Width="0"/>
                                </asp:BoundField>
                                
                                <asp:BoundField HeaderText="<%$ Lang:COMMON_Markup_IncomeRecordNo %>" DataField="CI_KEY" Visible="false" >
                                    <ItemStyle Width="0"/>
                                </asp:BoundField>
                                
                                <asp:TemplateField HeaderText="<%$ Lang:Cust_Import_Import_Operate %>">
                                    <ItemTemplate >
                                        <asp:ImageButton ID="imgEdit" runat="server" ToolTip="<%$ Lang:修改 %>" AlternateText="<%$ Lang:修改 %>" ImageUrl="~/Image/Customer/edit.gif"
                                            OnClick="imgEdit_Click" Visible="true" />
                                        <asp:HyperLink ID="hlDetails" runat="server" ImageUrl="~/Image/SalesChance/ico_details.gif" Text="<%$ Lang:CustIncomeManager_Details %>"></asp:HyperLink>
                                    </ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </td>
                </tr>
            </table>
            <div style="height: 40px; line-height: 40px;">
                <div style="float: right;">
                    <asp:Label ID="Label1" Text="<%$ Lang:COMMON_Markup_Total %>" runat="server"></asp:Label>
                    <asp:Label ID="lbCount" runat="server" Visible="False"></asp:Label>
                    <asp:TextBox ID="txtCount" runat="server" BackColor="White" BorderColor="White" BorderWidth="0px"
                        Columns="10" Font-Bold="True" ForeColor="Red" ReadOnly="true" Font-Names="Consolas"
                        Font-Size="10pt"></asp:TextBox>
                </div>
            </div>
            <div style="display: none">
                <cc1:AspNetPager ID="pagerItem" FirstPageText="<%$ Lang:COMMON_Pager_First %>" LastPageText="<%$ Lang:COMMON_Pager_Last %>" NextPageText="<%$ Lang:COMMON_Pager_Next %>" PageSize="7"
                    PrevPageText="<%$ Lang:COMMON_Pager_Prev %>" Width="100%" ShowCustomInfoSection="Right" CustomInfoHTML="第%currentPageIndex%页/共%PageCount%页&nbsp;&nbsp;共计%RecordCount%条&nbsp;&nbsp; "
                    runat="server" CustomInfoSectionWidth="25%" UrlPaging="False" ShowPageIndex="False"
                    ShowPageIndexBox="Never" PageIndexBoxType="DropDownList" OnPageChanged="pagerItem_PageChanged">
                </cc1:AspNetPager>
                <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新建 %>" CssClass="button" OnClick="btnNew_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:COMMON_Markup_Share %>" CssClass="button" OnClick="btnDelete_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Markup_Recommend %>" CssClass="button" Visible="False" OnClientClick="return doCancel();" />
                <asp:Button ID="btnPostBask" runat="server" Text="" OnClick="btnPostBask_Click" Style="display: none;"/>
                <asp:HiddenField ID="hidFieldPageIndex" runat="server" />
            </div>
        </div>
    </form>
</body>
</html>
