<%@ Page Language="C#" AutoEventWireup="true" Inherits="web_A_income" %>
<html>
<head>
    <title>收支方式</title>
    <link href="../../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table class="A_zone">
            <tr><td class="A_title" colspan="2">收支方式</td></tr>
            <tr><td>收入支出：</td><td><asp:DropDownList ID="income_pay" runat="server"><asp:ListItem>收入</asp:ListItem><asp:ListItem>支出</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>收支名称：</td><td><asp:TextBox ID="income_pay_name" runat="server" /></td></tr>
            <tr><td>描述：</td><td><asp:TextBox ID="income_pay_text" runat="server" /></td></tr>
            <tr><td></td><td><asp:Button ID="submit_save" runat="server" Text="保存" OnClick="submit_save_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
