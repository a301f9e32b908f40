<%@ Page Language="C#" AutoEventWireup="true" Inherits="web_Z_Config" %>
<html>
<head>
    <title>企业信息配置</title>
    <link href="../../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table class="A_zone">
            <tr><td class="A_title" colspan="2">企业信息配置</td></tr>
            <tr><td>网站（单位）名称：</td><td><asp:TextBox ID="Const_0" runat="server" /></td></tr>
            <tr><td>网站地址：</td><td><asp:TextBox ID="Const_1" runat="server" /></td></tr>
            <tr><td>联系人：</td><td><asp:TextBox ID="Const_2" runat="server" /></td></tr>
            <tr><td>联系地址：</td><td><asp:TextBox ID="Const_3" runat="server" /></td></tr>
            <tr><td>邮政编码：</td><td><asp:TextBox ID="Const_4" runat="server" /></td></tr>
            <tr><td>电子邮件：</td><td><asp:TextBox ID="Const_5" runat="server" /></td></tr>
            <tr><td>联系电话：</td><td><asp:TextBox ID="Const_6" runat="server" /></td></tr>
            <tr><td>传真：</td><td><asp:TextBox ID="Const_7" runat="server" /></td></tr>
            <tr><td>税号：</td><td><asp:TextBox ID="Const_8" runat="server" /></td></tr>
            <tr><td>制单人：</td><td><asp:TextBox ID="Const_9" runat="server" /></td></tr>
            <tr><td></td><td><asp:Button ID="Const_save" runat="server" Text="保存" OnClick="Const_save_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
