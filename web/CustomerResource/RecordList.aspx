<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_RecordList" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:HandingEvent_DateTime %>" /> <asp:TextBox ID="txtStartDT" runat="server"></asp:TextBox> - <asp:TextBox ID="txtEndDT" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_TelNo %>" /> <asp:TextBox ID="txtPhone" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_CustName %>" /> <asp:TextBox ID="txtCustName" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:CustomerService_dealWith %>" /> <asp:TextBox ID="txtOwner" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Type %>" /> <asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList>
            <asp:Button ID="btSearch" runat="server" Text="<%$ Lang:COMMON_Button_Query %>" OnClick="btSearch_Click" />
            <asp:Button ID="btnDeleteLog" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDeleteLog_Click" />
        </div>
        <asp:GridView ID="gvRecordList" runat="server" AutoGenerateColumns="False" AllowSorting="True" Width="100%"
            OnRowDataBound="gvRecordList_RowDataBound" OnSorting="gvRecordList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input id="chkAll" onclick="doCheckAll(this,'chkSelect');" type="checkbox" /></HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="RE_KEY" runat="server" Value='<%# Eval("RE_KEY") %>' />
                        <asp:HiddenField ID="RE_FILE_PATH" runat="server" Value='<%# Eval("RE_FILE_PATH") %>' />
                        <asp:HiddenField ID="RE_MULTI_FG" runat="server" Value='<%# Eval("RE_MULTI_FG") %>' />
                        <asp:HiddenField ID="hdnKey" runat="server" Value='<%# Eval("RE_CCM_KEY") %>' />
                        <asp:HiddenField ID="hdnCustKey" runat="server" Value='<%# Eval("RE_CUST_KEY") %>' />
                        <asp:HiddenField ID="hfRel" runat="server" Value='<%# Eval("CUST_REL") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="RE_PHONE">
                    <ItemTemplate><asp:LinkButton ID="lbtnPhone" runat="server" Text='<%# Eval("RE_PHONE") %>' OnClick="lbtnPhone_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RE_TYPE_NAME" SortExpression="RE_TYPE" />
                <asp:BoundField DataField="RE_CALL_TIME" SortExpression="RE_CALL_TIME" />
                <asp:TemplateField SortExpression="CUS_NM_LINE">
                    <ItemTemplate><asp:LinkButton ID="lbtnCustName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="CCM_NAME">
                    <ItemTemplate><asp:LinkButton ID="lbtnName" runat="server" Text='<%# Eval("CCM_NAME") %>' OnClick="lbtnName_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_LABEL_Recording %>">
                    <ItemTemplate><asp:HyperLink ID="lnkRedio" runat="server" Target="_blank" Text="<%$ Lang:COMMON_LABEL_Recording %>" NavigateUrl='<%# "RecordShow.aspx?re_Key=" + Eval("RE_KEY") %>'></asp:HyperLink></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDeleteLog_Click" />
        <cc1:AspNetPager ID="pageLog" runat="server" OnPageChanged="pageLog_PageChanged"></cc1:AspNetPager>
    </form>
</body>
</html>
