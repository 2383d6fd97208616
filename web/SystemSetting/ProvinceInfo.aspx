<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_ProvinceInfo" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td><asp:Literal runat="server" Text="<%$ Lang:SystemSetting_Country %>" /></td><td><asp:DropDownList ID="ddlCountry" runat="server" /></td></tr>
            <tr><td><asp:GridView ID="gbProvinceInfo" runat="server" AutoGenerateColumns="false" OnRowDataBound="gbProvinceInfo_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="Lan_Name_key" HeaderText="<%$ Lang:SystemSetting_Language %>" />
                    <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_Province %>">
                        <ItemTemplate>
                            <asp:Label ID="lblLangID" runat="server" Text='<%# Eval("Lan_ID") %>' style="display:none" />
                            <asp:TextBox ID="txtLangData" runat="server" Text='<%# Eval("Lan_Value") %>' />
                            <asp:Label ID="lblMsg" runat="server" Text="*" />
                            <asp:RequiredFieldValidator ID="rfvLangData" runat="server" ControlToValidate="txtLangData" ErrorMessage="*" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView><asp:HiddenField ID="hidPy_Code" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblMsg" runat="server" /></td></tr>
            <tr><td><asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" /> <asp:Button ID="btnClose" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" CausesValidation="false" /></td></tr>
        </table>
    </form>
</body>
</html>
