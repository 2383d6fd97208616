<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerResource_ResetResourceInfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/ModalReturn.js"></script>
    <script type="text/javascript">
        function Process() { document.getElementById('btnOk').click(); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <ky:KYlabel ID="lblAllocTo" runat="server" Lankey="COMMON_Markup_AssignTo"></ky:KYlabel>
            <asp:TextBox ID="txtEmployeeName" runat="server"></asp:TextBox>
            <input type="hidden" id="hdnEmpNo" runat="server" />
            <asp:Button ID="btnAllocTo" runat="server" Text="..." />
            <ky:KYRequiredFieldValidator ID="rfvEmployeeName" runat="server" ControlToValidate="txtEmployeeName" ErrorMessage="*" EnableClientScript="false"></ky:KYRequiredFieldValidator>
            <ky:KYlabel ID="lblRelation" runat="server" Lankey="Cust_Import_Label_RelType"></ky:KYlabel>
            <asp:DropDownList ID="ddlRelationType" runat="server"></asp:DropDownList>
        </div>
        <div>
            <ky:KYButton ID="btnclient" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" UseSubmitBehavior="false" />
            <ky:KYButton ID="btnOk" runat="server" Text="<%$ Lang:COMMON_Button_OK %>" OnClick="btnOk_Click" style="display:none" />
            <ky:KYButton ID="btnReturnUp" runat="server" Text="<%$ Lang:COMMON_Button_Return %>" OnClick="btnReturn_Click" />
            <asp:Label ID="lbl_tips" runat="server"></asp:Label>
        </div>
        <ky:KYGridView ID="gvResourceAlloc" runat="server" AutoGenerateColumns="False" Width="100%" OnRowDataBound="gvResourceAlloc_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="lblCustKey" runat="server" Text='<%# Eval("CUST_KEY") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblEmpID" runat="server" Text='<%# Eval("CUS_EMP_ID") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField></asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnCustName" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' OnClick="lbtnCustName_Click"></asp:LinkButton>
                        <asp:Label ID="lblCustname" runat="server" Text='<%# Eval("CUS_NM_LINE") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CCM_NAME" />
                <asp:BoundField DataField="CUS_PHONE_NO" />
                <asp:BoundField DataField="EMP_NAME" />
                <asp:BoundField DataField="DEPT_NAME" />
            </Columns>
        </ky:KYGridView>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <ky:KYButton ID="btnReturn" runat="server" Text="<%$ Lang:COMMON_Button_Return %>" OnClick="btnReturn_Click" />
    </form>
</body>
</html>
