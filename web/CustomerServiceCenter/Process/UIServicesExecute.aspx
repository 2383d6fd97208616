<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerServiceCenter_Process_UIServicesExecute" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <script type="text/javascript" src="../../Javascripts/calendar.js"></script>
    <title>服务执行</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Literal ID="ltl_Service_Type" runat="server" /></h3>
        <table>
            <tr><td>服务编号</td><td><asp:TextBox ID="txt_Object_Id" runat="server" ReadOnly="true" /></td><td>客户名称</td><td><asp:TextBox ID="txt_Customer" runat="server" ReadOnly="true" /><asp:HiddenField ID="hid_CustKey" runat="server" /></td></tr>
            <tr><td>联系人</td><td><asp:TextBox ID="txt_Contact" runat="server" ReadOnly="true" /></td><td>联系电话</td><td><asp:TextBox ID="txt_Contact_Phone" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>联系地址</td><td colspan="3"><asp:TextBox ID="txt_Contact_Address" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>类型</td><td><asp:DropDownList ID="drp_Cons_Type" runat="server" Enabled="false" /></td><td>紧急程度</td><td><asp:DropDownList ID="drp_Emer_CD" runat="server" Enabled="false" /></td></tr>
            <tr><td>内容</td><td colspan="3"><asp:TextBox ID="txt_Cons_Content" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr><td>提交人</td><td><asp:TextBox ID="txt_Create_By" runat="server" ReadOnly="true" /></td><td>提交时间</td><td><asp:TextBox ID="txt_Create_DT" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>处理内容</td><td colspan="3"><asp:TextBox ID="txt_Process_Content" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr id="trType" runat="server"><td>处理方式</td><td><asp:DropDownList ID="drp_Execute_Type" runat="server" Enabled="false" /></td><td>预计执行日期</td><td><asp:TextBox ID="txt_Intending_Execute_DT" runat="server" ReadOnly="true" /></td></tr>
            <tr id="trSolution" runat="server"><td>解决方案</td><td colspan="3"><asp:TextBox ID="txt_Solution" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
            <tr><td>处理人</td><td><asp:TextBox ID="txt_Process_By" runat="server" ReadOnly="true" /></td><td>处理时间</td><td><asp:TextBox ID="txt_Process_DT" runat="server" ReadOnly="true" /></td></tr>
        </table>
        <table id="tbexec" runat="server">
            <tr><td>执行日期</td><td><asp:TextBox ID="txt_real_Execute_DT" runat="server" /><asp:Label ID="lab_DTAlert" runat="server" Visible="false" Text="执行日期不能超过今日" /></td><td>执行人</td><td><asp:TextBox ID="txt_Execute_EMP" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>执行内容<span id="isTsC" runat="server">*</span></td><td colspan="3"><asp:TextBox ID="txt_Execute_Content" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td>执行结果<span id="isTsR" runat="server">*</span></td><td colspan="3"><asp:TextBox ID="txt_Execute_Result" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:Button ID="btn_Save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btn_Save_Click" />
        <asp:Button ID="btn_Cancel" runat="server" Text="<%$ Lang:COMMON_Button_Cancel %>" />
    </form>
</body>
</html>
