<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesGoalStatus" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <KY:KYlabel ID="KYlabel10" runat="server" />
        <KY:KYlabel ID="KYlabel9" runat="server" />
        <KY:KYlabel ID="lblSubject" runat="server" />
        <KY:KYlabel ID="KYlabel1" runat="server" />
        <KY:KYlabel ID="lblContact" runat="server" />
        <KY:KYlabel ID="KYlabel4" runat="server" />
        <KY:KYlabel ID="KYlabel2" runat="server" />
        <KY:KYlabel ID="KYlabel5" runat="server" />
        <KY:KYlabel ID="lblPresentStage" runat="server" />
        <KY:KYlabel ID="KYlabel6" runat="server" />
        <KY:KYlabel ID="KYlabel3" runat="server" />
        <KY:KYlabel ID="KYlabel7" runat="server" />
        <KY:KYlabel ID="KYlabel8" runat="server" />
        <KY:KYlabel ID="KYlabel11" runat="server" />
        <KY:KYlabel ID="KYlabel18" runat="server" />
        <KY:KYlabel ID="KYlabel12" runat="server" />
        <KY:KYlabel ID="KYlabel19" runat="server" />
        <KY:KYlabel ID="KYlabel13" runat="server" />
        <KY:KYlabel ID="KYlabel20" runat="server" />
        <KY:KYlabel ID="KYlabel14" runat="server" />
        <KY:KYlabel ID="KYlabel21" runat="server" />
        <KY:KYlabel ID="KYlabel15" runat="server" />
        <KY:KYlabel ID="KYlabel22" runat="server" />
        <KY:KYlabel ID="KYlabel16" runat="server" />
        <KY:KYlabel ID="KYlabel23" runat="server" />
        <KY:KYlabel ID="KYlabel17" runat="server" />
        <KY:KYlabel ID="KYlabel24" runat="server" />
        <KY:KYlabel ID="KYlabel25" runat="server" />
        <KY:KYlabel ID="KYlabel26" runat="server" />
        <KY:KYlabel ID="KYlabel27" runat="server" />
        <KY:KYlabel ID="KYlabel28" runat="server" />
        <KY:KYlabel ID="KYlabel29" runat="server" />
        <KY:KYlabel ID="KYlabel30" runat="server" />
        <KY:KYlabel ID="KYlabel31" runat="server" />
    </form>
</body>
</html>
