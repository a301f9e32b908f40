<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tool_YZM" %>
