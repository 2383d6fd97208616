<%@ Control Language="C#" AutoEventWireup="true" Inherits="Studio_Usercontrols_ShowBulletin" %>
