<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<html>
<head>
    <title>记帐管理</title>
</head>
<frameset cols="180,*">
    <frame name="left" src="FK_ADMIN/Left.aspx" />
    <frame name="main" src="FK_ADMIN/Admin.aspx" />
</frameset>
</html>
