<%@ Page Language="C#" AutoEventWireup="true" Inherits="web_A_Pass" %>
<html>
<head>
    <title>管理员密码修改</title>
    <link href="../../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table class="A_zone">
            <tr><td class="A_title" colspan="2">管理员密码修改</td></tr>
            <tr><td>原密码：</td><td><asp:TextBox ID="YPass" runat="server" TextMode="Password" /></td></tr>
            <tr><td>新密码：</td><td><asp:TextBox ID="EPass" runat="server" TextMode="Password" /></td></tr>
            <tr><td>确认新密码：</td><td><asp:TextBox ID="EPasstoo" runat="server" TextMode="Password" /></td></tr>
            <tr><td></td><td><asp:Button ID="Const_save" runat="server" Text="保存" OnClick="Const_save_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
