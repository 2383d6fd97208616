<%@ Page Language="C#" MasterPageFile="~/CustomerResource/CustomerManage/CustomerHeadOne.Master" AutoEventWireup="true" Inherits="CustomerResource_CustomerManage_ServiceInfo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript" src='<%= ResolveUrl("~/js/PageFunctions.js") %>'></script>
    <script type="text/javascript">var PageTexts = { confirm: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Confirm") %>', warn: '<%= GetMutillanguageForScript("COMMON_Message_Delete_Warn") %>' };</script>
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
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>"><ItemTemplate><asp:RadioButton ID="RadioButton1" runat="server" /><input type="hidden" id="Hidden1" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:Studio_Title %>"><ItemTemplate><asp:HyperLink ID="HyperLink1" runat="server" Text='<%# Eval("CDS_TITLE") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="CUS_NM_LINE" HeaderText="<%$ Lang:CustomerResource_CustName %>" />
                <asp:BoundField DataField="CDE_CODE_DESCR2" HeaderText="<%$ Lang:CustomerService_Status %>" />
            </Columns>
        </asp:GridView>
        <input type="hidden" id="Hidden2" runat="server" />
        <asp:Button ID="btn_Process" Text="<%$ Lang:处理 %>" runat="server" OnClick="btn_Process_Click" />
        <asp:Button ID="btn_Execute" Text="<%$ Lang:Execute %>" runat="server" OnClick="btn_Execute_Click" />
    </asp:Panel>
    <asp:Panel ID="pnlJC" runat="server">
        <asp:GridView ID="gvResult" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvResult_RowDataBound" OnRowCommand="gvResult_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>"><ItemTemplate><asp:CheckBox ID="chkSingleSelect" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>"><ItemTemplate><asp:ImageButton ID="ibtnEdit" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" runat="server" CommandName="EditBind" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="cus_nm_line" HeaderText="<%$ Lang:CustomerResource_CustName %>" />
                <asp:BoundField DataField="ccm_name" HeaderText="<%$ Lang:CustomerResource_Contact %>" />
                <asp:BoundField DataField="ccm_tel" HeaderText="<%$ Lang:CustomerResource_ContactTel %>" />
                <asp:BoundField DataField="SL_LEAD_TITLE" HeaderText="<%$ Lang:SalesBehavior_Subject %>" />
                <asp:BoundField DataField="SL_RESULT_CD" HeaderText="<%$ Lang:COMMON_Markup_ContactResult %>" />
                <asp:BoundField DataField="emp_name" HeaderText="<%$ Lang:SalesBehavior_lblSalesman %>" />
                <asp:BoundField DataField="sl_key" HeaderText="<%$ Lang:CustomerService_No %>" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnCreate" Text="<%$ Lang:新建 %>" runat="server" OnClick="btnCreate_Click" />
        <asp:Button ID="btnDelete" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDelete_Click" />
    </asp:Panel>
    <asp:Panel ID="pnlZX" runat="server">
        <asp:GridView ID="gvZX" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvZX_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>"><ItemTemplate><asp:CheckBox ID="cbItem" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>"><ItemTemplate><asp:ImageButton ID="imgEditZX" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="imgEditZX_Click" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_No %>"><ItemTemplate><asp:Label ID="lblNO" runat="server" Text='<%# Eval("CCN_CONS_NO") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="CCN_CONS_TYPE_CD" HeaderText="<%$ Lang:CustomerService_RequestType %>" />
                <asp:BoundField DataField="CCN_EMER_CD" HeaderText="<%$ Lang:SalesBehavior_UrgencyLevel %>" />
                <asp:BoundField DataField="CCN_CONS_CONTENT" HeaderText="<%$ Lang:COMMON_Markup_ConsultationContent %>" />
                <asp:BoundField DataField="HASANSWERED" HeaderText="<%$ Lang:COMMON_Markup_Answered %>" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnNew" Text="<%$ Lang:新建 %>" runat="server" OnClick="Button2_Click" />
        <asp:Button ID="Button1" Text="<%$ Lang:删除 %>" runat="server" OnClick="Button3_Click" />
    </asp:Panel>
    <asp:Panel ID="pnlTS" runat="server">
        <asp:GridView ID="grList" runat="server" AutoGenerateColumns="false" OnRowDataBound="grList_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>"><ItemTemplate><asp:CheckBox ID="cbItems" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>"><ItemTemplate><asp:ImageButton ID="imgEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="imgEdit_Click" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:CustomerService_No %>"><ItemTemplate><asp:Label ID="lblNO" runat="server" Text='<%# Eval("CCMP_CCMP_NO") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="CCMP_TYPE_CD_DESCR" HeaderText="<%$ Lang:CustomerService_ComplainType %>" />
                <asp:BoundField DataField="CCN_EMER_CD_DESCR" HeaderText="<%$ Lang:SalesBehavior_UrgencyLevel %>" />
                <asp:BoundField DataField="CCMP_CONTENT" HeaderText="<%$ Lang:COMMON_Markup_ComplaintContent %>" />
                <asp:BoundField DataField="HAS_DEAL" HeaderText="<%$ Lang:COMMON_Markup_Processed3 %>" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnAdd" Text="<%$ Lang:新建 %>" runat="server" OnClick="btnAdd_Click" />
        <asp:Button ID="btnDel" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDel_Click" />
        <asp:LinkButton ID="LinkButton1" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pnlGT" runat="server">
        <asp:GridView ID="gvGT" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvGT_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkHeader" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>"><ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" ImageUrl="~/images/edit.png" AlternateText="<%$ Lang:COMMON_Button_Edit %>" OnClick="ibtnEdit_Click" /></ItemTemplate></asp:TemplateField>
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
    <asp:Button ID="btnQuestion" Text="<%$ Lang:ServiceInfo_btnQuestion %>" runat="server" />
</asp:Content>
