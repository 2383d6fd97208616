<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketAnalysis_Product_ProdPicture" %>
