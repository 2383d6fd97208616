<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_SetFieldCaption" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="Lorrolio.CRMS.Common.Controls" TagPrefix="ky" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:GridView ID="gvDesc" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvDesc_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="Lan_Name_key" HeaderText="<%$ Lang:SystemSetting_Language %>" />
                    <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_HeaderText_Name %>">
                        <ItemTemplate>
                            <asp:Label ID="lblLangID" runat="server" Text='<%# Eval("Lan_ID") %>' style="display:none" />
                            <asp:TextBox ID="txtLangData" runat="server" Text='<%# Eval("Lan_Value") %>' />
                            <asp:Label ID="lblMsg" runat="server" Text="*" Visible="false" />
                            <ky:KYRequiredFieldValidator ID="Req1" runat="server" ControlToValidate="txtLangData" ErrorMessage="*" Visible="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView></td></tr>
            <tr><td><asp:Label ID="lblMsg" runat="server" /></td></tr>
            <tr><td><asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" /> <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" /></td></tr>
        </table>
    </form>
</body>
</html>
