<%@ Page Language="C#" AutoEventWireup="true" Inherits="web_A_Class_list" %>
