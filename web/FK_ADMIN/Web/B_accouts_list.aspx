<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="web_B_accouts_list" %>
<%-- Mono's RadioButton checks event validation even when no button of its group is posted. --%>
<html>
<head>
    <title>打印帐单</title>
    <link href="../../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table class="A_zone">
            <tr><td class="A_title">打印帐单</td></tr>
            <tr><td>单位：<asp:DropDownList ID="cs_company" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cs_company_SelectedIndexChanged" />
                称呼：<asp:DropDownList ID="cs_name" runat="server" />
                <asp:Button ID="Button1" runat="server" Text="全部" OnClick="Button1_Click" />
                <asp:RadioButton ID="RadioButton1" runat="server" GroupName="status" Text="未结算" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" />
                <asp:RadioButton ID="RadioButton2" runat="server" GroupName="status" Text="已结算" AutoPostBack="true" OnCheckedChanged="RadioButton2_CheckedChanged" /></td></tr>
            <tr><td id="FK_HTML" runat="server"></td></tr>
            <tr><td><input type="submit" value="打印选中" /></td></tr>
        </table>
    </form>
</body>
</html>
