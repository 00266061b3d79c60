<%@ Page Language="C#" Inherits="adminZ_MWebLh_WebWinResult" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>开奖历史</title>
<script type="text/javascript" src="page.js"></script>
<script type="text/javascript">
function User_Delete() { return confirm('确定删除这期开奖记录？'); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <input type="button" id="CmdAddWinResul" runat="server" visible="false" value="录入开奖记录" onclick="location='webAwardRecordAdd.aspx'" />
  第 <select id="DDPage" runat="server" onchange="go_query('Pageid', this.value)"></select> 页，共
  <asp:Label ID="ContSumPage" runat="server" /> 页
  <table id="TableA" runat="server" border="1" cellspacing="0">
    <tr><th rowspan="2">期数</th><th rowspan="2">日期</th><th colspan="13">开奖号码</th></tr>
    <tr><th colspan="6">正码</th><th>特码</th><th>总和</th><th>单双</th><th>大小</th><th>合数单双</th><th>总和单双</th><th>总和大小</th></tr>
  </table>
</form>
</body>
</html>
