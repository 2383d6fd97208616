<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_Header" %>
<div id="mastmenuContainer" runat="server"></div>
<div id="submenuContainer" runat="server"></div>
<div>
    <a id="smsSend" runat="server" href="javascript:void(0)"></a>
    <a id="emailSend" runat="server" href="javascript:void(0)"></a>
    <div id="divDashBoard" runat="server"></div>
    <asp:ImageButton ID="imgBtnExit" runat="server" ImageUrl="~/Images/exit.gif" CausesValidation="false" OnClick="imgBtnExit_Click" />
</div>
