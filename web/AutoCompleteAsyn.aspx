<%@ Page Language="C#" AutoEventWireup="true" Inherits="AutoCompleteAsynPage" %>
