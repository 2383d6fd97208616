<%@ Control Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Usercontrols_ComplainDetail" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>
<script type="text/javascript">
    function showType(type) {
        document.getElementById("trTo").style.display = type == "1" ? "" : "none";
        document.getElementById("trResult").style.display = type == "2" ? "" : "none";
    }
</script>
<table>
    <tr><td>投诉编号</td><td><asp:Label ID="lblServiceNO" runat="server" /></td><td>客户编号</td><td><asp:Label ID="lblCustNO" runat="server" /></td></tr>
    <tr><td>投诉时间</td><td><asp:Label ID="lbComTime" runat="server" /></td><td>客户名称</td><td><asp:Label ID="lblCustName" runat="server" /></td></tr>
    <tr><td>联系人</td><td><asp:Label ID="lblContactName" runat="server" /></td><td>联系电话</td><td><asp:Label ID="lblContactPhone" runat="server" /></td></tr>
    <tr><td>联系地址</td><td colspan="3"><asp:Label ID="lblAddress" runat="server" /></td></tr>
    <tr><td>投诉类型</td><td><asp:Label ID="lblType" runat="server" /></td><td>紧急程度</td><td><asp:Label ID="lblUrgenceType" runat="server" /></td></tr>
    <tr><td>投诉对象</td><td colspan="3"><asp:Label ID="lblObject" runat="server" /></td></tr>
    <tr><td>投诉描述</td><td colspan="3"><asp:TextBox ID="txtcontent" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td>客户意见</td><td colspan="3"><asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr id="trTo"><td>处理人</td><td colspan="3"><asp:Label ID="lblToEmployee" runat="server" /></td></tr>
    <tr id="trResult"><td>处理结果</td><td colspan="3"><asp:TextBox ID="txtResult" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
    <tr><td>创建人</td><td colspan="3"><asp:Label ID="lblOperator" runat="server" /></td></tr>
</table>
<uc1:EditInfo ID="EditInfo1" runat="server" />
