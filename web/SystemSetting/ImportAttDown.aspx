<%@ Page Language="C#" AutoEventWireup="true" Inherits="ImportAttDown" %>
