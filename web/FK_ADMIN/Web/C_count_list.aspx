<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="web_Count" %>
<%-- Mono's RadioButton checks event validation even when no button of its group is posted. --%>
<html>
<head>
    <title>资金统计</title>
    <link href="../../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <form id="Form1" runat="server">
        <table class="A_zone">
            <tr><td class="A_title">资金统计</td></tr>
            <tr><td>从 <asp:DropDownList ID="YList1" runat="server" />年<asp:DropDownList ID="YList2" runat="server" />月<asp:DropDownList ID="YList3" runat="server" />日
                到 <asp:DropDownList ID="ZList1" runat="server" />年<asp:DropDownList ID="ZList2" runat="server" />月<asp:DropDownList ID="ZList3" runat="server" />日
                <asp:Button ID="Button1" runat="server" Text="全部" OnClick="Button1_Click" />
                <asp:RadioButton ID="count3" runat="server" GroupName="count" Text="未结算收入" AutoPostBack="true" OnCheckedChanged="count3_CheckedChanged" />
                <asp:RadioButton ID="count1" runat="server" GroupName="count" Text="已结算收入" AutoPostBack="true" OnCheckedChanged="count1_CheckedChanged" />
                <asp:RadioButton ID="count2" runat="server" GroupName="count" Text="支出" AutoPostBack="true" OnCheckedChanged="count2_CheckedChanged" /></td></tr>
            <tr><td id="FK_HTML" runat="server"></td></tr>
        </table>
    </form>
</body>
</html>
