<%@ Control Language="C#" AutoEventWireup="true" Inherits="Customer_ShowCustomer" %>
