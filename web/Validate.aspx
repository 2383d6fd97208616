<%@ Page Language="C#" AutoEventWireup="true" Inherits="Validate" %>
