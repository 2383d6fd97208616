<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Usercontrols_ConsulatinDetail" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<script type="text/javascript">
    function showType(type) {
        document.getElementById("trToEnginer").style.display = type == "1" ? "" : "none";
        document.getElementById("trProcessResult").style.display = type == "2" ? "" : "none";
    }
</script>
<table>
    <tr><td>服务编号</td><td><asp:Label ID="lblServiceNO" runat="server" /></td><td>客户编号</td><td><asp:Label ID="lblCustNO" runat="server" /></td></tr>
    <tr><td>咨询时间</td><td><asp:Label ID="lbConsultionTime" runat="server" /></td><td>客户名称</td><td><asp:Label ID="lblCustName" runat="server" /></td></tr>
    <tr><td>联系人</td><td><asp:Label ID="lblContactName" runat="server" /></td><td>联系电话</td><td><asp:Label ID="lblContactPhone" runat="server" /></td></tr>
    <tr><td>联系地址</td><td colspan="3"><asp:Label ID="lblAddress" runat="server" /></td></tr>
    <tr><td>咨询类型</td><td><asp:Label ID="lblType" runat="server" /></td><td>紧急程度</td><td><asp:Label ID="lblEmer" runat="server" /></td></tr>
    <tr><td>咨询内容</td><td colspan="3"><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td>请求答复</td><td colspan="3"><asp:Label ID="lblIsRequest" runat="server" /></td></tr>
    <tr id="trToEnginer"><td>答复人</td><td colspan="3"><asp:Label ID="lblToEnginer" runat="server" /></td></tr>
    <tr id="trProcessResult"><td>处理结果</td><td colspan="3"><asp:TextBox ID="txtProcessResult" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td>坐席人员</td><td colspan="3"><asp:Label ID="lblAgent" runat="server" /></td></tr>
</table>
<uc1:EditInfo ID="EditInfo1" runat="server" />
