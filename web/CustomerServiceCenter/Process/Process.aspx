<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Process_Process" %>
<%@ Register Src="~/CustomerServiceCenter/Usercontrols/ComplainDetail.ascx" TagName="ComplainDetail" TagPrefix="uc1" %>
<%@ Register Src="~/CustomerServiceCenter/Usercontrols/ConsulatinDetail.ascx" TagName="ConsulatinDetail" TagPrefix="uc1" %>
<%@ Register Src="~/CustomerServiceCenter/Usercontrols/WaitProcess.ascx" TagName="WaitProcess" TagPrefix="uc1" %>
<%@ Register Src="~/CustomerServiceCenter/Usercontrols/ProcessDetail.ascx" TagName="ProcessDetail" TagPrefix="uc1" %>
<%@ Register Src="~/CustomerServiceCenter/Usercontrols/WaitExecute.ascx" TagName="WaitExecute" TagPrefix="uc1" %>
<%@ Register Src="~/CustomerServiceCenter/Usercontrols/ExecuteDetail.ascx" TagName="ExecuteDetail" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title><asp:Literal runat="server" Text="<%$ Lang:FWCL %>" /></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Menu ID="Menu1" runat="server" Orientation="Horizontal" OnMenuItemClick="Menu1_MenuItemClick">
            <Items>
                <asp:MenuItem Value="0" Text="<%$ Lang:COMMON_Markup_ComplaintInformation %>" />
                <asp:MenuItem Value="1" Text="<%$ Lang:COMMON_Markup_ConsultationInformation %>" />
                <asp:MenuItem Value="2" Text="<%$ Lang:COMMON_Menu_WaitProcess %>" />
                <asp:MenuItem Value="3" Text="<%$ Lang:COMMON_Menu_ProcessInfo %>" />
                <asp:MenuItem Value="4" Text="<%$ Lang:COMMON_Menu_WaitExecute %>" />
                <asp:MenuItem Value="5" Text="<%$ Lang:COMMON_Menu_ExecuteInfo %>" />
            </Items>
        </asp:Menu>
        <asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
            <asp:View ID="View1" runat="server"><uc1:ComplainDetail ID="ComplainDetail1" runat="server" /></asp:View>
            <asp:View ID="viewRelateCust" runat="server"><uc1:ConsulatinDetail ID="ConsulatinDetail1" runat="server" /></asp:View>
            <asp:View ID="View2" runat="server"><uc1:WaitProcess ID="WaitProcess1" runat="server" /></asp:View>
            <asp:View ID="View3" runat="server"><uc1:ProcessDetail ID="ProcessDetail1" runat="server" /></asp:View>
            <asp:View ID="View4" runat="server"><uc1:WaitExecute ID="WaitExecute1" runat="server" /></asp:View>
            <asp:View ID="View5" runat="server"><uc1:ExecuteDetail ID="ExecuteDetail1" runat="server" /></asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
