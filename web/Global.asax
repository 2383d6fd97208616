<%@ Application Language="C#" Inherits="ASP.Global" %>
