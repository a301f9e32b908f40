<%@ Page Language="C#" AutoEventWireup="true" Inherits="web_A_income_list" %>
