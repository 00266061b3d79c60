<%@ Page Language="C#" Inherits="adminZ_MWebLh_zhistory_data_user" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>历史会员统计</title>
<script type="text/javascript" src="page.js"></script>
</head>
<body>
<form id="form1" runat="server">
  <asp:Label ID="LabAdminLevel" runat="server" /> <asp:Label ID="date_start" runat="server" /> 至 <asp:Label ID="date_end" runat="server" />
  第 <select id="DDPage" runat="server" onchange="go_query('Pageid', this.value)"></select> 页，共
  <asp:Label ID="ContSumPage" runat="server" /> 页
  <table id="TableA" runat="server" border="1" cellspacing="0">
    <tr><th rowspan="2">会员</th><th rowspan="2">名称</th><th rowspan="2">上级</th><th rowspan="2">注数</th><th rowspan="2">金额</th><th rowspan="2">有效金额</th><th rowspan="2">退水</th><th rowspan="2">输赢</th><th colspan="6">本级</th></tr>
    <tr><th>占成</th><th>占成输赢</th><th>退水</th><th>输赢</th><th>上缴</th><th>赚取</th></tr>
  </table>
</form>
</body>
</html>
