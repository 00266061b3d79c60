<%@ Page Language="C#" Inherits="adminZ_MWebLh_ztoday_chip_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>今日下注明细</title>
<script type="text/javascript">
function show_more(arg) {
  var f = document.getElementById('EditFrame');
  f.src = 'admin/EditChip.aspx?' + arg;
  f.style.display = 'block';
}
function EChipOver() { location.reload(); }
</script>
<script type="text/javascript" src="page.js"></script>
</head>
<body>
<form id="form1" runat="server">
  第 <select id="DDPage" runat="server" onchange="go_query('Pageid', this.value)"></select> 页，共
  <asp:Label ID="ContSumPage" runat="server" /> 页
  <asp:Label ID="LabReftime" runat="server" />
  <select id="retime" runat="server"><option value="0">不刷新</option></select>
  <table id="TableA" runat="server" border="1" cellspacing="0">
    <tr><th>会员</th><th>注单号/时间</th><th>玩法</th><th>下注内容</th><th>级别</th><th>退水</th><th>金额</th><th>占成</th><th>占成金额</th><th>占成可赢</th></tr>
  </table>
  <iframe id="EditFrame" style="display:none;width:600px;height:300px"></iframe>
</form>
</body>
</html>
