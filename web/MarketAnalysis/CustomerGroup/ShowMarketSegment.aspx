<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_CustomerGroup_ShowMarketSegment" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Menu ID="menuNav" runat="server" Orientation="Horizontal" OnMenuItemClick="menuNav_MenuItemClick">
            <Items>
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_MarketSegment %>" Value="1"></asp:MenuItem>
                <asp:MenuItem Text="<%$ Lang:COMMON_Menu_SubMarketSegment %>" Value="2"></asp:MenuItem>
            </Items>
        </asp:Menu>
        <asp:Panel ID="pnlMain" runat="server">
            <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Category %>" /><asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged"></asp:DropDownList>
            <asp:Literal runat="server" Text="<%$ Lang:FieldSet_FieldCaption %>" /><asp:DropDownList ID="ddlField" runat="server"></asp:DropDownList>
            <asp:Button ID="btnAddCond" runat="server" Text="<%$ Lang:COMMON_Button_Add %>" OnClick="btnAddCond_Click" />
            <asp:Literal runat="server" Text="<%$ Lang:COMMON_Menu_LogicExpression %>" /><asp:ListBox ID="lstCond" runat="server" SelectionMode="Multiple"></asp:ListBox>
            <asp:Button ID="btnRemoveCond" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnRemoveCond_Click" />
        </asp:Panel>
        <asp:MultiView ID="mvMain" runat="server">
            <asp:View ID="vSegment" runat="server">
        <asp:Button ID="btnCreateMarketSegment" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnCreateMarketSegment_Click"
            OnClientClick="window.showModalDialog('../../ModalDialogFrame.aspx?title=MarketAnalysis_SegmentPoint&amp;linkPath=MarketAnalysis/CustomerGroup/CreateMarketSegment.aspx?SegmentType=1',window,'scroll:0;dialogWidth:530px;dialogHeight:500px;');" />
        <asp:Button ID="btnSaveMarketSegment" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSaveMarketSegment_Click" />
        <asp:Button ID="btnDeleteMarketSegment" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDeleteMarketSegment_Click" />
        <asp:Button ID="btnReBuildMarketSegment" runat="server" Text="<%$ Lang:COMMON_Markup_ReDivide %>" OnClick="btnReBuildMarketSegment_Click" />
        <asp:GridView ID="gvMarketSegmentList" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvMarketSegmentList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkHeader" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblKey" runat="server" Visible="False" Text='<%# Eval("CG_CUST_GRP_KEY") %>'></asp:Label><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CG_GRP_DESC" HeaderText="<%$ Lang:MarketAnalysis_CustomerGroupName %>" />
                <asp:BoundField DataField="CG_CUST_GRP_CNT" HeaderText="<%$ Lang:MarketAnalysis_CustomerCount %>" />
                <asp:BoundField DataField="CG_GRP_TYP" Visible="False" />
                <asp:BoundField DataField="CG_CREATE_DT" HeaderText="<%$ Lang:MarketAnalysis_CreateDate %>" />
                <asp:BoundField DataField="CG_CREATE_BY" HeaderText="<%$ Lang:MarketAnalysis_CreateUser %>" />
                <asp:BoundField DataField="CG_LAST_MAINT_DT" HeaderText="<%$ Lang:COMMON_EditInfo_EditDT %>" />
                <asp:BoundField DataField="CG_LAST_MAINT_BY" HeaderText="<%$ Lang:COMMON_EditInfo_EditBy %>" />
            </Columns>
        </asp:GridView>
        <asp:Label ID="lblOtherCustCntDesc" runat="server" Text="<%$ Lang:其他 %>"></asp:Label>
        <asp:Label ID="lblOtherCustCnt" runat="server"></asp:Label>
            </asp:View>
            <asp:View ID="vSubSegment" runat="server">
        <asp:Button ID="btnCreateMarketSubSegment" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnCreateMarketSubSegment_Click"
            OnClientClick="window.showModalDialog('../../ModalDialogFrame.aspx?title=MarketAnalysis_SegmentPoint&amp;linkPath=MarketAnalysis/CustomerGroup/CreateMarketSegment.aspx?SegmentType=2',window,'scroll:0;dialogWidth:530px;dialogHeight:500px;');" />
        <asp:Button ID="btnSaveMarketSubSegment" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSaveMarketSubSegment_Click" />
        <asp:Button ID="btnDeleteMarketSubSegment" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDeleteMarketSubSegment_Click" />
        <asp:Button ID="btnReBuildMarketSubSegment" runat="server" Text="<%$ Lang:COMMON_Markup_ReDivide %>" OnClick="btnReBuildMarketSubSegment_Click" />
        <asp:GridView ID="gvMarketSubSegmentList" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvMarketSubSegmentList_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkHeader" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblKey" runat="server" Visible="False" Text='<%# Eval("CG_CUST_GRP_KEY") %>'></asp:Label><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CG_GRP_DESC" HeaderText="<%$ Lang:MarketAnalysis_CustomerGroupName %>" />
                <asp:BoundField DataField="CG_CUST_GRP_CNT" HeaderText="<%$ Lang:MarketAnalysis_CustomerCount %>" />
                <asp:BoundField DataField="CG_GRP_TYP" Visible="False" />
                <asp:BoundField DataField="CG_CREATE_DT" HeaderText="<%$ Lang:MarketAnalysis_CreateDate %>" />
                <asp:BoundField DataField="CG_CREATE_BY" HeaderText="<%$ Lang:MarketAnalysis_CreateUser %>" />
                <asp:BoundField DataField="CG_LAST_MAINT_DT" HeaderText="<%$ Lang:COMMON_EditInfo_EditDT %>" />
                <asp:BoundField DataField="CG_LAST_MAINT_BY" HeaderText="<%$ Lang:COMMON_EditInfo_EditBy %>" />
            </Columns>
        </asp:GridView>
        <asp:Label ID="lblSubOtherCustCntDesc" runat="server" Text="<%$ Lang:其他 %>"></asp:Label>
        <asp:Label ID="lblSubOtherCustCnt" runat="server"></asp:Label>
            </asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
