<%@ Page Language="C#" AutoEventWireup="true" Inherits="SalesBehavior_CustomerDemand_AddCustomerDemand" %>
<%@ Register Src="~/Usercontrols/EditInfo.ascx" TagName="EditInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title><%= pageTitle %></title>
    <script type="text/javascript">
        function EnableControl() {
            var ids = ["txtCustNo", "txtCustLinkMan", "txtLinkManTel", "txtCustAddr", "iptAskDate", "txtLastDate", "inpRealDate"];
            for (var i = 0; i < ids.length; i++) {
                var c = document.getElementById(ids[i]);
                if (c) c.disabled = true;
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <input id="hfRequest" runat="server" type="hidden" />
        <table>
            <tr>
                <td>需求编号</td>
                <td><input id="txtCustNo" runat="server" type="text" readonly="readonly" /></td>
                <td>客户名称</td>
                <td>
                    <input id="txtCustName" runat="server" type="text" readonly="readonly" />
                    <input id="hidEmployeeID" runat="server" type="hidden" />
                    <asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="~/images/search.gif" OnClick="ibtnSearch_Click" />
                </td>
            </tr>
            <tr>
                <td>联系人</td>
                <td><input id="txtCustLinkMan" runat="server" type="text" readonly="readonly" /></td>
                <td>联系人电话</td>
                <td><input id="txtLinkManTel" runat="server" type="text" readonly="readonly" /></td>
            </tr>
            <tr>
                <td>联系人地址</td>
                <td><input id="txtCustAddr" runat="server" type="text" readonly="readonly" /></td>
                <td>紧急程度</td>
                <td><asp:DropDownList ID="ddlUrgency" runat="server" /></td>
            </tr>
            <tr>
                <td>提问日期</td>
                <td><input id="iptAskDate" runat="server" type="text" /></td>
                <td>最后处理日期</td>
                <td><input id="txtLastDate" runat="server" type="text" /></td>
            </tr>
            <tr>
                <td>问题主题</td>
                <td colspan="3"><asp:TextBox ID="txtQestionTheme" runat="server" /></td>
            </tr>
            <tr>
                <td>问题描述</td>
                <td colspan="3"><asp:TextBox ID="txtDescript" runat="server" TextMode="MultiLine" /></td>
            </tr>
            <tr>
                <td id="tdSolveDateTxt" runat="server" style="display:none">解决日期</td>
                <td id="tdSolveDate" runat="server" style="display:none"><input id="inpRealDate" runat="server" type="text" /></td>
            </tr>
            <tr id="trSolveScript" runat="server" style="display:none">
                <td>解决描述</td>
                <td colspan="3"><asp:TextBox ID="txtSolveDecript" runat="server" TextMode="MultiLine" /></td>
            </tr>
            <tr id="trfile" runat="server">
                <td>附件</td>
                <td id="tdfile" runat="server"></td>
                <td colspan="2">
                    <asp:FileUpload ID="fupFile" runat="server" />
                    <asp:Button ID="btnUpload" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btnUpload_Click1" />
                    <asp:LinkButton ID="lkDel" runat="server" Visible="false" OnClick="ldDel_Click" />
                </td>
            </tr>
            <tr id="trDocument" runat="server" style="display:none">
                <td>附件</td>
                <td colspan="3">
                    <asp:FileUpload ID="fileUpload" runat="server" />
                    <asp:Button ID="btn_UpFiles" runat="server" Text="<%$ Lang:COMMON_Button_Upload %>" OnClick="btn_UpFiles_Click" />
                    <asp:Label ID="lbupload" runat="server" />
                    <asp:GridView ID="gvUpFiles" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvUpFiles_RowDataBound" OnSelectedIndexChanged="gvUpFiles_SelectedIndexChanged">
                        <Columns>
                            <asp:BoundField />
                            <asp:TemplateField>
                                <ItemTemplate>
                                    <asp:LinkButton ID="likFileName" runat="server" Text='<%# Eval("SCA_ATTACHED_FILE_NAME") %>' OnClick="likFileName_Click" />
                                    <asp:TextBox ID="txtScaKey" runat="server" style="display:none" Text='<%# Eval("SCA_KEY") %>' />
                                    <asp:TextBox ID="txtScaURL" runat="server" style="display:none" Text='<%# Eval("SCA_ATTACHED_FILE_URL") %>' />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:CommandField ShowSelectButton="true" SelectText="删除" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="<%$ Lang:COMMON_Button_Reset %>" OnClick="btnCancel_Click" />
        <asp:Button ID="btnOrder" runat="server" Text="生成订单" Visible="false" />
        <asp:Button ID="btnAddPrice" runat="server" Text="<%$ Lang:报价 %>" Visible="false" />
        <asp:Button ID="btnBargain" runat="server" Text="新建合同" Visible="false" />
        <uc1:EditInfo ID="EditInfo1" runat="server" />
    </form>
</body>
</html>
