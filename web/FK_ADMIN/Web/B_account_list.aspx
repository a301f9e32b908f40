<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="web_B_account_list" %>
<%-- Mono's RadioButton checks event validation even when no button of its group is posted. --%>
<html>
<head>
    <title>采购结算</title>
    <link href="../../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table class="A_zone">
            <tr><td class="A_title">采购结算</td></tr>
            <tr><td>单位：<asp:DropDownList ID="cs_company" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sever_company_SelectedIndexChanged" />
                称呼：<asp:DropDownList ID="cs_name" runat="server"><asp:ListItem Value="0">无</asp:ListItem></asp:DropDownList>
                <asp:Button ID="Button1" runat="server" Text="全部" OnClick="Button1_Click" />
                <asp:RadioButton ID="RadioButton1" runat="server" GroupName="status" Text="未结算" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" />
                <asp:RadioButton ID="RadioButton2" runat="server" GroupName="status" Text="已结算" AutoPostBack="true" OnCheckedChanged="RadioButton2_CheckedChanged" /></td></tr>
            <tr><td id="FK_HTML" runat="server"></td></tr>
            <tr><td><asp:Button ID="Button2" runat="server" Text="结算选中" OnClick="Button2_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
