<%@ WebService Language="C#" Class="TestService" %>
