<%@ Page Language="C#" AutoEventWireup="true" Inherits="KnowledgeWarehouse_ViewDoc" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <h3 id="sharedoc_title" runat="server"></h3>
        <div id="sharedoc_keyword" runat="server"></div>
        <asp:GridView ID="gvAttachment" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField HeaderText="<%$ Lang:SalesBehavior_AttachmentName %>" DataField="AT_FILE_NAME" />
            </Columns>
        </asp:GridView>
        <div id="sharedoc_caseDesc" runat="server"></div>
        <div id="sharedoc_solution" runat="server"></div>
        <div id="sharedoc_analysis" runat="server"></div>
        <uc1:EditInfo ID="docEdit" runat="server" />
    </form>
</body>
</html>
