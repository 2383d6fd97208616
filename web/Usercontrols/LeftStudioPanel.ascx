<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_LeftStudioPanel" %>
<%@ Register Src="~/Usercontrols/ShrinkStudioPanel.ascx" TagName="ShrinkStudioPanel" TagPrefix="uc1" %>
<uc1:ShrinkStudioPanel ID="ShrinkStudioPanel1" runat="server" UserControlFilePath="~/Studio/Usercontrols/Bulletin.ascx" />
<uc1:ShrinkStudioPanel ID="ShrinkStudioPanel2" runat="server" UserControlFilePath="~/Studio/Usercontrols/PlanOrTask.ascx" />
<uc1:ShrinkStudioPanel ID="ShrinkStudioPanel3" runat="server" UserControlFilePath="~/Studio/Usercontrols/CareAndWake.ascx" />
<uc1:ShrinkStudioPanel ID="ShrinkStudioPanel5" runat="server" />
<uc1:ShrinkStudioPanel ID="ShrinkStudioPanel6" runat="server" UserControlFilePath="~/Studio/Usercontrols/Calendar.ascx" />
