<%@ Control Language="C#" AutoEventWireup="true" Inherits="testPanel" %>
<div>

</div>
