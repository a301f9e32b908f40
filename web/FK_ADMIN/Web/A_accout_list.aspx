<%@ Page Language="C#" AutoEventWireup="true" Inherits="web_A_accout_list" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title></title>
</head>
<body>
    <form id="Form1" runat="server">
        <table width="100%">
            <tr>
                <td id="FK_HTML" runat="server"></td>
            </tr>
            <tr>
                <td><input type="submit" value="作废选中" /></td>
            </tr>
        </table>
    </form>
</body>
</html>
