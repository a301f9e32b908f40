<%@ Page Language="C#" %>
<html>
<head>
    <title>错误</title>
    <link href="../Skin/Grass_roots.css" rel="stylesheet" />
</head>
<body>
    <div class="A_title"><%= Server.HtmlEncode(Request.QueryString["title"]) %></div>
</body>
</html>
