<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_DepartmentSet" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Button ID="btnNew_Up" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnNew_Click" />
            <asp:Button ID="btnSave_Up" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete_Up" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
            <asp:Button ID="btnCancel_Up" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" OnClick="btnCancel_Click" />
            <asp:Button ID="btnSetFlow" runat="server" Text="<%$ Lang:COMMON_Markup_FlowSettings %>" />
        </div>
        <asp:TreeView ID="tvGroupList" runat="server" OnSelectedNodeChanged="tvGroupList_SelectedNodeChanged"></asp:TreeView>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Dept %>" /></td><td><asp:TextBox ID="txtDeptName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
            <tr id="trSep0" runat="server"><td></td></tr>
            <tr id="trdescr" runat="server"><td><asp:Literal runat="server" Text="<%$ Lang:SalesBehavior_Description %>" /></td><td><asp:TextBox ID="txtDescr" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr id="trSep1" runat="server"><td></td></tr>
            <tr id="trPrincipal" runat="server">
                <td>
                    <asp:Button ID="btnAdd" runat="server" Text="<%$ Lang:COMMON_Button_Add %>" />
                    <asp:Button ID="btnEmpDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnEmpDelete_Click" />
                    <asp:GridView ID="GrvPrin" runat="server" AutoGenerateColumns="false">
                        <Columns>
                            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /><asp:Label ID="hfEmpNo" runat="server" Text='<%# Eval("EMP_EMP_NO") %>' style="display:none" /></ItemTemplate></asp:TemplateField>
                            <asp:BoundField DataField="EMP_NAME" />
                            <asp:BoundField DataField="EMP_JOB_NAME" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
            <tr id="trSep2" runat="server"><td></td></tr>
            <tr id="trUnderling" runat="server">
                <td>
                    <asp:GridView ID="gvUnderling" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvUnderling_RowDataBound">
                        <Columns>
                            <asp:BoundField DataField="EMP_EMP_NO" />
                            <asp:BoundField DataField="EMP_NAME" />
                            <asp:BoundField DataField="EMP_JOB_NAME" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
            <tr id="trHidden" runat="server"><td></td></tr>
        </table>
        <div>
            <asp:Button ID="btnNew" runat="server" Text="<%$ Lang:新建 %>" OnClick="btnNew_Click" />
            <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="<%$ Lang:删除 %>" OnClick="btnDelete_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" Visible="false" OnClick="btnCancel_Click" />
        </div>
        <asp:HiddenField ID="opType" runat="server" Value="0" />
        <asp:HiddenField ID="nodeValue" runat="server" />
        <asp:Button ID="btnSearchEmp" runat="server" style="display:none" OnClick="btnSearchEmp_Click" />
        <asp:Button ID="btnhd" runat="server" style="display:none" OnClick="btnhd_Click" />
    </form>
</body>
</html>
