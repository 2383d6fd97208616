<%@ Page Language="C#" AutoEventWireup="true" Inherits="SystemSetting_CountryInfo" %>
<html>
<head runat="server">
    <title></title>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:HiddenField ID="hidPy_Code" runat="server" />
    <asp:GridView ID="gbCountryInfo" runat="server" AutoGenerateColumns="false" OnRowDataBound="gbCountryInfo_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_Language %>">
                <ItemTemplate><asp:Label ID="lblLangID" runat="server" Text='<%# Eval("Lan_ID") %>' Visible="false" /><asp:Label ID="lblLangName" runat="server" Text='<%# Eval("Lan_Name_key") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="<%$ Lang:SystemSetting_Country %>">
                <ItemTemplate><asp:TextBox ID="txtLangData" runat="server" Text='<%# Eval("Lan_Value") %>' />
                    <asp:Label ID="lblMsg" runat="server" Text="*" />
                    <asp:RequiredFieldValidator ID="rfvLangData" runat="server" ControlToValidate="txtLangData" Text="*" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Literal runat="server" Text="<%$ Lang:SystemSetting_CountryCode %>" /> <asp:TextBox ID="txtCountryCode" runat="server" />
    <asp:Label ID="lblMsg" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
    <asp:Button ID="btnClose" runat="server" />
    </form>
</body>
</html>
