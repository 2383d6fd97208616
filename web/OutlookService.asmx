<%@ WebService Language="C#" Class="OutlookService" %>
