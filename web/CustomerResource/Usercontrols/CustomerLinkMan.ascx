<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerResource_Usercontrols_CustomerLinkMan" %>
<%@ Register Src="~/CustomerResource/Usercontrols/LinkManGridView.ascx" TagName="LinkManGridView" TagPrefix="uc1" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<asp:Button ID="btnNew" Text="<%$ Lang:新建 %>" runat="server" OnClick="btnNew_Click" />
<asp:Button ID="btnDelete" Text="<%$ Lang:删除 %>" runat="server" OnClick="btnDelete_Click" />
<asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Contact %>" /> <asp:DropDownList ID="drpLinkMans" runat="server" />
<asp:Button ID="btnSet" Text="<%$ Lang:COMMON_Markup_SetAsMainContact %>" runat="server" OnClick="btnSet_Click" />
<uc1:LinkManGridView ID="LinkManGridView1" runat="server" />
<cc1:AspNetPager ID="anpLink" runat="server" PageSize="10" OnPageChanged="anpLink_PageChanged" />
