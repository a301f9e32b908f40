<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Left" %>
<script type="text/javascript">
// 菜单头点击时收起或展开 submenu + n
function showsubmenu(n) {
    var list = document.getElementById("submenu" + n);
    list.style.display = list.style.display == "none" ? "" : "none";
}
</script>
