<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_EmailRecordInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        // The body is kept in hfEmailBody; a body format of 0 is plain text, any other HTML.
        window.onload = function () {
            var body = document.getElementById('hfEmailBody').value;
            var div = document.getElementById('divBody');
            if (document.getElementById('hfEmailFormat').value == '0') div.innerText = body; else div.innerHTML = body;
        };
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="topEditDiv" runat="server" visible="false"><asp:HyperLink ID="btnEdit" runat="server" Text="<%$ Lang:COMMON_Button_Edit %>"></asp:HyperLink></div>
        <asp:HiddenField ID="hfWarning" runat="server" />
        <asp:HiddenField ID="hfEmailFrom" runat="server" />
        <asp:HiddenField ID="hfEmailBody" runat="server" />
        <asp:HiddenField ID="hfEmailFormat" runat="server" />
        <asp:HiddenField ID="hfEmailKey" runat="server" />
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Subject %>" /></td><td><asp:TextBox ID="txtSubject" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Sender %>" /></td><td><asp:TextBox ID="txtSender" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:CustomerResource_EmailTo %>" /></td><td><asp:TextBox ID="txtRecipient" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Cc %>" /></td><td><asp:TextBox ID="txtCC" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Employee %>" /></td><td><asp:TextBox ID="txtOwner" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:FlowAudit_Attachment %>" /></td><td><div id="divAttachments" runat="server"></div></td></tr>
        </table>
        <div id="divBody"></div>
        <asp:GridView ID="gvRel" runat="server" AutoGenerateColumns="false" DataKeyNames="ER_Key" Width="100%"
            OnRowDataBound="gvRel_RowDataBound" OnRowEditing="gvRel_RowEditing" OnRowUpdating="gvRel_RowUpdating" OnRowCancelingEdit="gvRel_RowCancelingEdit">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="ibtnEdit" runat="server" CommandName="Edit" Text="<%$ Lang:COMMON_Button_Edit %>"></asp:LinkButton></ItemTemplate>
                    <EditItemTemplate>
                        <asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="<%$ Lang:COMMON_Markup_Update %>"></asp:LinkButton>
                        <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="<%$ Lang:COMMON_Button_Cancel %>"></asp:LinkButton>
                        <asp:HiddenField ID="hfERKey" runat="server" Value='<%# Eval("ER_Key") %>' />
                        <asp:HiddenField ID="hfEREmailAddress" runat="server" Value='<%# Eval("ER_EmailAddress") %>' />
                        <asp:HiddenField ID="hfEREmailType" runat="server" Value='<%# Eval("ER_EmailType") %>' />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="lblCustName" runat="server" Text='<%# Eval("ER_Cust_Name") %>'></asp:Label>
                        <asp:HiddenField ID="hfUpdataFg" runat="server" Value='<%# Eval("ER_Current_Update") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtCustName" runat="server" Text='<%# Eval("ER_Cust_Name") %>' ReadOnly="true"></asp:TextBox>
                        <asp:HiddenField ID="hfCustKey" runat="server" Value='<%# Eval("ER_Cust_Key") %>' />
                        <asp:Button ID="btnSearchCust" runat="server" Text="..." OnClick="btnSearchCust_Click" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Label ID="lblCCMName" runat="server" Text='<%# Eval("ER_CCM_Name") %>'></asp:Label></ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtCCMName" runat="server" Text='<%# Eval("ER_CCM_Name") %>' ReadOnly="true"></asp:TextBox>
                        <asp:HiddenField ID="hfCCMKey" runat="server" Value='<%# Eval("ER_CustCCM_Key") %>' />
                        <asp:Button ID="btnSearchCCM" runat="server" Text="..." OnClick="btnSearchCCM_Click" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ER_EmailAddress" ReadOnly="true" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lbtdelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("ER_Key") %>' Text="<%$ Lang:COMMON_Button_Empty %>" OnClick="lbtdelete_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <cc1:AspNetPager ID="pageRel" runat="server" OnPageChanged="pageRel_PageChanged"></cc1:AspNetPager>
        <asp:Button ID="btnColse" runat="server" Text="<%$ Lang:COMMON_Button_Close %>" />
    </form>
</body>
</html>
