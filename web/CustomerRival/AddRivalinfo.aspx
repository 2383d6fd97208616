<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerRival_AddRivalinfo" %>
<%@ Register Assembly="Lorrolio.CRMS.Common" Namespace="ValraLix" TagPrefix="cc1" %>
<%@ Register Src="~/CustomerRival/Usercontrols/ShowEditByInfo.ascx" TagName="ShowEditByInfo" TagPrefix="uc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
    <script type="text/javascript">
        function ClearAll(id) {
            var inputs = document.getElementById(id).getElementsByTagName("*");
            for (var i = 0; i < inputs.length; i++) {
                if (inputs[i].type == "text" || inputs[i].type == "textarea") inputs[i].value = "";
            }
        }
    </script>
    <script type="text/javascript" src="../js/PageFunctions.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Literal runat="server" Text="<%$ Lang:CustomerService_No %>" /> <asp:TextBox ID="txt_NO" runat="server" ReadOnly="true" />
            <div id="ZAll">
                <asp:Literal runat="server" Text="<%$ Lang:CustomerResource_Name %>" /> <asp:TextBox ID="Txt_name" runat="server" />
                <asp:Literal runat="server" Text="<%$ Lang:负责人 %>" /> <asp:TextBox ID="Txt_Master" runat="server" />
                <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_MarketArea %>" /> <asp:TextBox ID="Txt_area" runat="server" />
                <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_TargetIndustry %>" /> <asp:TextBox ID="Txt_trade" runat="server" />
                <asp:Literal runat="server" Text="<%$ Lang:COMMON_Markup_Summary %>" /> <asp:TextBox ID="Txt_introduction" runat="server" TextMode="MultiLine" />
                <asp:Label ID="confineLength" runat="server" />
                <asp:Label ID="Label1" runat="server" />
            </div>
            <uc1:ShowEditByInfo ID="ShowEditByInfo1" runat="server" />
        </div>
        <div>
            <asp:Button ID="but_NewRivallink" runat="server" Text="<%$ Lang:COMMON_Markup_AddContactMethod %>" OnClick="but_NewRivallink_Click" />
            <asp:Button ID="but_deleRivallink" runat="server" Text="<%$ Lang:删除 %>" OnClick="but_deleRivallink_Click" />
            <asp:GridView ID="gr_Rivallink" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="gr_Rivallink_RowDataBound">
                <PagerSettings Visible="false" />
                <Columns>
                    <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                        <ItemTemplate>
                            <asp:CheckBox ID="ck_rivallink" runat="server" />
                            <asp:Label ID="Label2" runat="server" Text='<%# Eval("RIVL_NO") %>' Visible="false" />
                            <asp:Label ID="Label5" runat="server" Text='<%# Eval("RIVL_ID") %>' Visible="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
                        <ItemTemplate>
                            <asp:ImageButton ID="ImageButton1" ImageUrl="~/images/edit.png" runat="server" AlternateText="<%$ Lang:AddRivalinfo_UpdateContact %>" OnClick="ImageButton1_Click" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="RIVL_VALUE" HeaderText="<%$ Lang:MarketAnalysis_ContactContent %>" />
                    <asp:BoundField DataField="RIVL_TYPE_CD" HeaderText="<%$ Lang:CustomerResource_Type %>" />
                    <asp:TemplateField HeaderText="<%$ Lang:SalesBehavior_ContactMethod %>" />
                </Columns>
            </asp:GridView>
            <cc1:AspNetPager ID="pagerItem1" runat="server" ShowCustomInfo="true" OnPageChanged="pagerItem1_PageChanged" />
        </div>
        <div>
            <asp:Button ID="but_NewProduct" runat="server" Text="<%$ Lang:COMMON_Markup_AddProductInformation %>" OnClick="but_NewProduct_Click" />
            <asp:Button ID="but_deletePro" runat="server" Text="<%$ Lang:删除 %>" OnClick="but_deletePro_Click" />
            <asp:GridView ID="gr_ProductInfo" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="gr_ProductInfo_RowDataBound">
                <PagerSettings Visible="false" />
                <Columns>
                    <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                        <ItemTemplate>
                            <asp:CheckBox ID="ckb_select" runat="server" />
                            <asp:Label ID="Label3" runat="server" Text='<%# Eval("RIVP_NO") %>' Visible="false" />
                            <asp:Label ID="Label6" runat="server" Text='<%# Eval("RIVP_ID") %>' Visible="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
                        <ItemTemplate>
                            <asp:ImageButton ID="imgbut_Edit" ImageUrl="~/images/edit.png" runat="server" AlternateText="<%$ Lang:AddRivalinfo_UpdateProduct %>" OnClick="imgbut_Edit_Click" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="<%$ Lang:MarketAnalysis_ProductName %>">
                        <ItemTemplate>
                            <asp:LinkButton ID="LinkButton1" runat="server" Text='<%# Eval("RIVP_NAME") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="RIVP_CLASS" HeaderText="<%$ Lang:COMMON_LABEL_ProductClass %>" />
                    <asp:BoundField DataField="RIVP_SPEC" HeaderText="<%$ Lang:MarketAnalysis_Specification %>" />
                    <asp:BoundField DataField="RIVP_TYPE" HeaderText="<%$ Lang:MarketAnalysis_Model %>" />
                    <asp:BoundField DataField="RIVP_PRICE" HeaderText="<%$ Lang:MarketAnalysis_Price %>" DataFormatString="{0:0.00}" />
                    <asp:BoundField DataField="RIVP_MAIN" HeaderText="<%$ Lang:AddRivalinfo_ProductMain %>" />
                </Columns>
            </asp:GridView>
            <cc1:AspNetPager ID="pagerItem2" runat="server" ShowCustomInfo="true" OnPageChanged="pagerItem2_PageChanged" />
        </div>
        <div>
            <asp:Button ID="but_NewPloyInfo" runat="server" Text="<%$ Lang:COMMON_Markup_AddActivityInformation %>" OnClick="but_NewPloyInfo_Click" />
            <asp:Button ID="but_delploy" runat="server" Text="<%$ Lang:删除 %>" OnClick="but_delploy_Click" />
            <asp:GridView ID="gr_PloyInfo" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="gr_PloyInfo_RowDataBound">
                <PagerSettings Visible="false" />
                <Columns>
                    <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Select %>">
                        <ItemTemplate>
                            <asp:CheckBox ID="chx_ploy" runat="server" />
                            <asp:Label ID="Label4" runat="server" Text='<%# Eval("RIVY_NO") %>' Visible="false" />
                            <asp:Label ID="Label7" runat="server" Text='<%# Eval("RIVY_ID") %>' Visible="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="<%$ Lang:COMMON_Button_Edit %>">
                        <ItemTemplate>
                            <asp:ImageButton ID="ImageButton2" ImageUrl="~/images/edit.png" runat="server" AlternateText="<%$ Lang:AddRivalinfo_UpdateActivity %>" OnClick="ImageButton2_Click" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="<%$ Lang:MarketAnalysis_PloyTitle %>">
                        <ItemTemplate>
                            <asp:LinkButton ID="LinkButton2" runat="server" Text='<%# Eval("RIVY_TITLE") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="<%$ Lang:MarketAnalysis_PloyContent %>">
                        <ItemTemplate>
                            <asp:Label ID="Label1" runat="server" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="RIVY_DT" HeaderText="<%$ Lang:DOCUMENT_FILEDATE %>" DataFormatString="{0:d}" />
                    <asp:BoundField DataField="RIVY_PLACE" HeaderText="<%$ Lang:AddRivalinfo_PloyPlace %>" />
                    <asp:BoundField DataField="RIVY_PRINCIPAL" HeaderText="<%$ Lang:MarketAnalysis_Principal %>" />
                    <asp:BoundField DataField="RIVY_CLASS" HeaderText="<%$ Lang:MarketAnalysis_Class %>" />
                    <asp:BoundField DataField="RIVY_RESULT" HeaderText="<%$ Lang:MarketAnalysis_PloyEffect %>" />
                </Columns>
            </asp:GridView>
            <cc1:AspNetPager ID="pagerItem3" runat="server" ShowCustomInfo="true" OnPageChanged="pagerItem3_PageChanged" />
        </div>
        <asp:Button ID="But_save" runat="server" Text="<%$ Lang:COMMON_Button_Save %>" OnClick="But_save_Click" />
    </form>
</body>
</html>
