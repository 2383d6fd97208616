<%@ Page Language="C#" AutoEventWireup="true" Inherits="TodayErrand" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="divbulltin" runat="server">
            <asp:GridView ID="gvBul" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvBul_RowDataBound">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lbtnTitle" runat="server" CommandArgument='<%# Eval("IS_READ") %>' Text='<%# Eval("MA_TITLE") %>' OnClick="lbtnTitle_Click"></asp:LinkButton>
                            <asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("MA_KEY") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="MA_ISSUE_DT" DataFormatString="{0:d}" />
                    <asp:BoundField DataField="EMP_NAME" />
                </Columns>
            </asp:GridView>
            <asp:LinkButton ID="lkMorebul" runat="server">&gt;&gt;</asp:LinkButton>
        </div>
        <div id="divnewcust" runat="server">
            <asp:GridView ID="gvNewCust" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvNewCust_RowDataBound">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Label ID="custkey" runat="server" Text='<%# Eval("KEY_VALUE") %>' style="display: none"></asp:Label>
                            <asp:LinkButton ID="linknewcust" runat="server" Text='<%# Eval("CUST_NAME") %>' OnClick="linknewcust_Click"></asp:LinkButton>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="ITEM_DT" DataFormatString="{0:d}" />
                </Columns>
            </asp:GridView>
            <asp:LinkButton ID="lkMoreCust" runat="server">&gt;&gt;</asp:LinkButton>
        </div>
        <div id="divsaleopp" runat="server">
            <asp:GridView ID="gvOpportunity" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvOpportunity_RowDataBound">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Label ID="oppkey" runat="server" Text='<%# Eval("KEY_VALUE") %>' style="display: none"></asp:Label>
                            <asp:LinkButton ID="linkopp" runat="server" Text='<%# Eval("CUST_NAME") %>' OnClick="linkopp_Click"></asp:LinkButton>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="ITEM_TEXT" />
                </Columns>
            </asp:GridView>
            <asp:LinkButton ID="lkMoreOpportunity" runat="server">&gt;&gt;</asp:LinkButton>
        </div>
        <div id="divvisitcust" runat="server">
            <asp:GridView ID="gvVistCust" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvVistCust_RowDataBound">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Label ID="appiontmentkey" runat="server" Text='<%# Eval("KEY_VALUE") %>' style="display: none"></asp:Label>
                            <asp:LinkButton ID="linkvisit" runat="server" Text='<%# Eval("CUST_NAME") %>'></asp:LinkButton>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="ITEM_DT" DataFormatString="{0:g}" />
                </Columns>
            </asp:GridView>
            <asp:LinkButton ID="lkMoreWaitVist" runat="server">&gt;&gt;</asp:LinkButton>
        </div>
        <div id="divsurvey" runat="server">
            <asp:GridView ID="gvProcess" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvProcess_RowDataBound">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Label ID="processkey" runat="server" Text='<%# Eval("KEY_VALUE") %>' style="display: none"></asp:Label>
                            <asp:Label ID="processtype" runat="server" Text='<%# Eval("processtype") %>' style="display: none"></asp:Label>
                            <asp:LinkButton ID="linkprocess" runat="server" Text='<%# Eval("CUST_NAME") %>' OnClick="linkprocess_Click"></asp:LinkButton>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="CDE_CODE_DESCR" />
                </Columns>
            </asp:GridView>
            <asp:LinkButton ID="lkMoreReq" runat="server">&gt;&gt;</asp:LinkButton>
            <span id="spanSplit" runat="server">|</span>
            <asp:LinkButton ID="lkMoreComp" runat="server">&gt;&gt;</asp:LinkButton>
        </div>
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:HandingEvent_DateTime %>" /> <asp:DropDownList ID="ddlTimeRange" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTimeRange_SelectedIndexChanged"></asp:DropDownList>
            <asp:GridView ID="gvHandingEvent" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvHandingEvent_RowDataBound">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Label ID="lblEventKey" runat="server" Text='<%# Eval("EVENT_KEY") %>' style="display: none"></asp:Label>
                            <asp:Label ID="lblEventType" runat="server" Text='<%# Eval("EVENT_TYPE") %>' style="display: none"></asp:Label>
                            <asp:LinkButton ID="lbtnHandingEventTitle" runat="server" Text='<%# Eval("EVENT_TITLE") %>' OnClick="lbtnHandingEventTitle_Click"></asp:LinkButton>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="EVENT_DT" DataFormatString="{0:g}" />
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
