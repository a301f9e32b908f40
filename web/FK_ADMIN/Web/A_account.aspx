<%@ Page Language="C#" AutoEventWireup="true" Inherits="web_A_account" %>
<html>
<head>
    <title>记帐登记</title>
    <link href="../../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table class="A_zone">
            <tr><td class="A_title" colspan="2">记帐登记</td></tr>
            <tr><td>收入支出：</td><td><asp:DropDownList ID="income_pays" runat="server" AutoPostBack="true" OnSelectedIndexChanged="income_pays_SelectedIndexChanged"><asp:ListItem Value="">无</asp:ListItem><asp:ListItem>收入</asp:ListItem><asp:ListItem>支出</asp:ListItem></asp:DropDownList>
                <asp:DropDownList ID="income_pays1" runat="server"><asp:ListItem Value="0">无</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>客户/服务商：</td><td><asp:DropDownList ID="CS_ID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="CS_ID_SelectedIndexChanged"><asp:ListItem Value="0">无</asp:ListItem><asp:ListItem>客户</asp:ListItem><asp:ListItem>服务商</asp:ListItem></asp:DropDownList>
                <asp:DropDownList ID="cs_company" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cs_company_SelectedIndexChanged"><asp:ListItem Value="0">无</asp:ListItem></asp:DropDownList>
                <asp:DropDownList ID="cs_name" runat="server"><asp:ListItem Value="0">无</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>摘要：</td><td><asp:TextBox ID="account_name" runat="server" /></td></tr>
            <tr><td>单价：</td><td><asp:TextBox ID="account_danjia" runat="server" /></td></tr>
            <tr><td>数量：</td><td><asp:TextBox ID="account_shuliang" runat="server" /></td></tr>
            <tr><td>单位：</td><td><asp:TextBox ID="account_danwei" runat="server" /></td></tr>
            <tr><td>价格：</td><td><asp:TextBox ID="account_price" runat="server" /></td></tr>
            <tr><td></td><td><asp:Button ID="submit_save" runat="server" Text="保存" OnClick="submit_save_Click" /></td></tr>
        </table>
        <table width="100%">
            <tr><td id="FK_HTML" runat="server"></td></tr>
        </table>
    </form>
</body>
</html>
