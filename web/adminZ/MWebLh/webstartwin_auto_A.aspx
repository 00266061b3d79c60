<%@ Page Language="C#" Inherits="adminZ_MWebLh_webstartwin_auto_A" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>自动开奖</title></head>
<body></body>
</html>
