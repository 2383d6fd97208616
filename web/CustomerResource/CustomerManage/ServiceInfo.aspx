<%@ Page Language="C#" MasterPageFile="~/CustomerResource/CustomerManage/CustomerHeadOne.Master" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_ServiceInfo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // 服务列表的标题链接 (grServicesProcessList)：按服务的编号打开咨询或投诉的详细页
        function ViewConsuInfo(no) {
            window.showModalDialog('<%= ResolveUrl("~/ModalDialogFrame.aspx") %>?title=KYZX&linkPath=CustomerServiceCenter/Consultation/ConsulatinDetail.aspx&CCNNO=' + encodeURIComponent(no), window, 'dialogWidth:620px;dialogHeight:500px;');
        }
        function ViewCompInfo2(no) {
            window.showModalDialog('<%= ResolveUrl("~/ModalDialogFrame.aspx") %>?title=KYTS&linkPath=CustomerServiceCenter/Complain/ComplainDetail.aspx&CMPNO=' + encodeURIComponent(no), window, 'dialogWidth:620px;dialogHeight:500px;');
        }
    </script>
    <asp:Panel ID="pnlFW" runat="server">
        <asp:GridView ID="grServicesProcessList" runat="server" AutoGenerateColumns="false" OnRowDataBound="grServicesProcessList_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:RadioButton ID="RadioButton1" runat="server" /><input type="hidden" id="Hidden1" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:HyperLink ID="HyperLink1" runat="server" Text='<%# Eval("CDS_TITLE") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="CUS_NM_LINE" />
                <asp:BoundField DataField="CDE_CODE_DESCR2" />
            </Columns>
        </asp:GridView>
        <input type="hidden" id="Hidden2" runat="server" />
        <asp:Button ID="btn_Process" runat="server" OnClick="btn_Process_Click" />
        <asp:Button ID="btn_Execute" runat="server" OnClick="btn_Execute_Click" />
    </asp:Panel>
    <asp:Panel ID="pnlJC" runat="server">
        <asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvResult_RowDataBound" OnRowCommand="gvResult_RowCommand">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" CommandName="EditBind" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="cus_nm_line" />
                <asp:BoundField DataField="ccm_name" />
                <asp:BoundField DataField="ccm_tel" />
                <asp:BoundField DataField="SL_LEAD_TITLE" />
                <asp:BoundField DataField="SL_RESULT_CD" />
                <asp:BoundField DataField="emp_name" />
                <asp:BoundField DataField="sl_key" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnCreate" runat="server" OnClick="btnCreate_Click" />
        <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" />
    </asp:Panel>
    <asp:Panel ID="pnlZX" runat="server">
        <asp:GridView ID="gvZX" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvZX_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="cbItem" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imgEditZX" runat="server" OnClick="imgEditZX_Click" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:Label ID="lblNO" runat="server" Text='<%# Eval("CCN_CONS_NO") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="CCN_CONS_TYPE_CD" />
                <asp:BoundField DataField="CCN_EMER_CD" />
                <asp:BoundField DataField="CCN_CONS_CONTENT" />
                <asp:BoundField DataField="HASANSWERED" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnNew" runat="server" OnClick="Button2_Click" />
        <asp:Button ID="Button1" runat="server" OnClick="Button3_Click" />
    </asp:Panel>
    <asp:Panel ID="pnlTS" runat="server">
        <asp:GridView ID="grList" runat="server" AutoGenerateColumns="false" OnRowDataBound="grList_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="cbItems" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imgEdit" runat="server" OnClick="imgEdit_Click" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:Label ID="lblNO" runat="server" Text='<%# Eval("CCMP_CCMP_NO") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="CCMP_TYPE_CD_DESCR" />
                <asp:BoundField DataField="CCN_EMER_CD_DESCR" />
                <asp:BoundField DataField="CCMP_CONTENT" />
                <asp:BoundField DataField="HAS_DEAL" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" />
        <asp:LinkButton ID="LinkButton1" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pnlGT" runat="server">
        <asp:GridView ID="gvGT" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvGT_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkHeader" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" OnClick="ibtnEdit_Click" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_No %>">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnKey" runat="server" Text='<%# Eval("CCMM_KEY") %>' />
                        <asp:Label ID="lblCreateby" runat="server" Text='<%# Eval("CCMM_CREATE_BY") %>' style="display:none" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CCMM_CREATE_DT" HeaderText="<%$ Lang:DOCUMENT_FILEDATE %>" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="CCMM_METHOD_CD" HeaderText="<%$ Lang:COMMON_Markup_CommunicationMethod %>" />
                <asp:BoundField DataField="CCMM_ISFOLLOWUP" HeaderText="<%$ Lang:COMMON_Markup_ExpectsContact %>" />
                <asp:BoundField DataField="EMP_NAME" HeaderText="<%$ Lang:COMMON_EditInfo_CreateBy %>" />
                <asp:BoundField DataField="CCMM_CONTENT" HeaderText="<%$ Lang:COMMON_Markup_CommunicationContent %>" />
                <asp:BoundField DataField="CCMM_RESULT" HeaderText="<%$ Lang:COMMON_Markup_CommunicationResult %>" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnCreateGT" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnCreateGT_Click" />
        <asp:Button ID="btnDeleteGT" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDeleteGT_Click" />
    </asp:Panel>
    <asp:Button ID="btnQuestion" runat="server" />
</asp:Content>
