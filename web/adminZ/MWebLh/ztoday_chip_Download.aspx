<%@ Page Language="C#" Inherits="adminZ_MWebLh_ztoday_chip_Download" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>注单下载</title></head>
<body>
<form id="form1" runat="server">
  <a href="ztoday_chip_Download_Data.aspx?Sysid=0">下载今日注单</a>
</form>
</body>
</html>
