<%@ Page Language="C#" %>
<html>
<head>
    <title>管理首页</title>
    <link href="../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <div class="A_title">欢迎使用记帐管理系统</div>
    <p>请从左侧菜单选择要管理的项目。</p>
</body>
</html>
