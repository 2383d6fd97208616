<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerRival_Usercontrols_ShowEditByInfo" %>
<table>
    <tr>
        <td><asp:Label ID="lblCreateBy" runat="server" /></td>
        <td><asp:Label ID="lblCreateDt" runat="server" /></td>
        <td><asp:Label ID="lblEditBy" runat="server" /></td>
        <td><asp:Label ID="lblEditDt" runat="server" /></td>
    </tr>
</table>
