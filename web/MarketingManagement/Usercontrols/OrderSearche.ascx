<%@ Control Language="C#" AutoEventWireup="true" Inherits="MarketingManagement_Usercontrols_OrderSearche" %>
