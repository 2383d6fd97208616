<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_AttachFile" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/PageFunctions.js") %>'></script>
<div>
        
        
        
        
        <table><tr id="trCommand" runat="server"><td><input id="RelatedFile" runat="server" type="file" /> <asp:Button ID="btnUpload" runat="server" Text="&gt;" OnClick="btnUpload_Click" /> <asp:Label ID="lblFileUp" runat="server" /> <asp:Label ID="filelen" runat="server" /></td></tr></table>
        <asp:GridView ID="gvAttach" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvRequirementInfo_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="AT_FILE_NAME" DataNavigateUrlFields="AT_FILE_URL" DataNavigateUrlFormatString="~/UploadFiles/{0}" Target="_blank" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="lblKey" runat="server" Text='<%# Eval("AT_ID") %>' style="display: none"></asp:Label>
                        <asp:LinkButton ID="lbtdelete" runat="server" CommandName="Delete" CausesValidation="false" OnClick="lbtdelete_Click">X</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
</div>
