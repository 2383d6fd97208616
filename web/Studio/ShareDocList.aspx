<%@ Page Language="C#" AutoEventWireup="true" Inherits="Studio_ShareDocList" %>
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
            <asp:Literal runat="server" Text="<%$ Lang:Knowledge_Keyword %>" /> <asp:TextBox ID="txtKeyWords" runat="server"></asp:TextBox>
            <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Type %>" /> <asp:DropDownList ID="ddlShareDocType" runat="server"></asp:DropDownList>
            <asp:Button ID="btnSearch" runat="server" Text="..." OnClick="btnSearch_Click" />
        </div>
        <div>
            <asp:Button ID="btnNewUp" runat="server" Text="+" OnClick="btnNew_Click" />
            <asp:Button ID="btnDelUp" runat="server" Text="x" OnClick="btnDel_Click" />
        </div>
        <asp:GridView ID="gvShareDocList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
            OnRowDataBound="gvShareDocList_RowDataBound" OnSorting="gvShareDocList_Sorting">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hfKey" runat="server" Value='<%# Eval("DOC_KEY") %>' />
                        <asp:HiddenField ID="hfCreateBy" runat="server" Value='<%# Eval("DOC_CREATE_BY") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" OnClick="ibtnEdit_Click" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField SortExpression="DOC_TITLE">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnTitle" runat="server" Text='<%# Eval("DOC_TITLE") %>' OnClick="lbtnTitle_Click"></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="DOC_CREATE_DT" SortExpression="DOC_CREATE_DT" DataFormatString="{0:d}" />
                <asp:BoundField DataField="EMP_NAME" SortExpression="EMP_NAME" />
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pagedoc" runat="server" ShowCustomInfo="true" OnPageChanged="pagedoc_PageChanged"></cc1:AspNetPager>
        <div>
            <asp:Button ID="btnNew" runat="server" Text="+" OnClick="btnNew_Click" />
            <asp:Button ID="btnDel" runat="server" Text="x" OnClick="btnDel_Click" />
        </div>
        <asp:HiddenField ID="hfLoad" runat="server" />
        <asp:HiddenField ID="hfSortField" runat="server" />
        <asp:HiddenField ID="hfSortDirection" runat="server" Value="0" />
    </form>
</body>
</html>
