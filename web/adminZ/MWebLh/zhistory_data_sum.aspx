<%@ Page Language="C#" Inherits="adminZ_MWebLh_zhistory_data_sum" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>历史分类统计</title>
<script type="text/javascript" src="page.js"></script>
</head>
<body>
<form id="form1" runat="server">
  <select id="Select_Tj" runat="server" onchange="go_query('Select_Tj', this.value)"><option value="1">按玩法</option><option value="2">按金额</option></select>
  <select id="Select_Order" runat="server" onchange="go_query('Select_Order', this.value)"><option value="1">升序</option><option value="2">降序</option></select>
  第 <select id="DDPage" runat="server" onchange="go_query('Pageid', this.value)"></select> 页，共
  <asp:Label ID="ContSumPage" runat="server" /> 页
  <table id="TableA" runat="server" border="1" cellspacing="0">
    <tr><th colspan="11">历史分类统计</th></tr>
    <tr><th>玩法</th><th>类别</th><th>注数</th><th>金额</th><th>赔率</th><th>有效金额</th><th>退水%</th><th>退水</th><th>输赢</th><th>占成</th><th>占成输赢</th></tr>
  </table>
</form>
</body>
</html>
