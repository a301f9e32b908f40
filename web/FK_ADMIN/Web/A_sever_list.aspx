<%@ Page Language="C#" AutoEventWireup="true" Inherits="shop_A_sever_list" %>
<html>
<head>
    <title>服务商管理</title>
    <link href="../../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table width="100%">
            <tr><td class="A_title">服务商管理</td></tr>
            <tr><td id="FK_HTML" runat="server"></td></tr>
            <tr><td><input type="submit" value="删除选中" /></td></tr>
        </table>
    </form>
</body>
</html>
