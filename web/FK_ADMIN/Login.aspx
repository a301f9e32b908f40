<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Login" %>
<html>
<head>
    <title>管理员登录</title>
    <link href="../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table class="A_zone" align="center">
            <tr><td class="A_title" colspan="2">管理员登录</td></tr>
            <tr><td>帐号：</td><td><asp:TextBox ID="YongHu" runat="server" /></td></tr>
            <tr><td>密码：</td><td><asp:TextBox ID="MiMa" runat="server" TextMode="Password" /></td></tr>
            <tr><td>验证码：</td><td><asp:TextBox ID="YZM" runat="server" Width="60" /> <img src="../Tool/yzm.aspx" alt="验证码" /></td></tr>
            <tr><td></td><td><asp:Button ID="submit_save" runat="server" Text="登录" OnClick="submit_save_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
