<%@ Page Language="C#" AutoEventWireup="true" Inherits="web_A_Class" %>
<html>
<head>
    <title>菜单管理</title>
    <link href="../../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table class="A_zone">
            <tr><td class="A_title" colspan="2">菜单管理</td></tr>
            <tr><td>菜单名称：</td><td><asp:TextBox ID="Menu_Name" runat="server" /></td></tr>
            <tr><td>上级菜单：</td><td><asp:DropDownList ID="ParentID" runat="server" /><asp:TextBox ID="ParentIDT" runat="server" /></td></tr>
            <tr><td>链接地址：</td><td><asp:TextBox ID="Menu_Url" runat="server" /></td></tr>
            <tr><td>属性：</td><td><asp:RadioButton ID="Menu_FlagA" runat="server" GroupName="Menu_Flag" Text="审核" Checked="true" /><asp:RadioButton ID="Menu_FlagB" runat="server" GroupName="Menu_Flag" Text="未审核" /></td></tr>
            <tr><td></td><td><asp:Button ID="submit_save" runat="server" Text="保存" OnClick="submit_save_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
