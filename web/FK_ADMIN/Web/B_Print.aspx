<%@ Page Language="C#" AutoEventWireup="true" Inherits="web_B_Print" %>
