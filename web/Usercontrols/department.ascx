<%@ Control Language="C#" AutoEventWireup="true" Inherits="Usercontrols_department" %>
<script type="text/javascript">
    // 部门树节点的链接 (javascript:setdeptvalue)：点选的部门记入本控件的隐藏栏位 hfdeptid、hfdeptname (服务器的 deptID、deptName 由此读)，名称显示于 divshow
    function setdeptvalue(id, name, spanid) {
        var box = document.getElementById(spanid);
        while (box && !box.querySelector("input[id$='hfdeptid']")) box = box.parentNode;
        box.querySelector("input[id$='hfdeptid']").value = id;
        box.querySelector("input[id$='hfdeptname']").value = name;
        box.querySelector("input[id$='hfselecid']").value = spanid;
        box.querySelector("input[id$='divshow']").value = name;
    }
</script>
<div>
        <asp:HiddenField ID="hfwidth" runat="server" />
        <asp:HiddenField ID="hfdeptid" runat="server" />
        <asp:HiddenField ID="hfdeptname" runat="server" />
        <asp:HiddenField ID="hfselecid" runat="server" />
        <input id="divshow" runat="server" type="text" />
        <span id="tips" runat="server"></span>
        <asp:TreeView ID="tvGroupList" runat="server"></asp:TreeView>
</div>
