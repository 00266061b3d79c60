<%@ Page Language="C#" Inherits="adminZ_MWebLh_ztoday_chip_go" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>走单</title>
<script type="text/javascript" src="page.js"></script>
<script type="text/javascript">
// WagerTxt gets "TmTypeId$PercentNum;" for each row: the type from PNN, the share from SelectPN.
function build_wager() {
  var s = '';
  for (var i = 0; document.getElementById('SelectPN' + i); i++)
    s += document.getElementById('PNN' + i).textContent.trim() + '$' + document.getElementById('SelectPN' + i).value + ';';
  document.getElementById('WagerTxt').value = s;
  return true;
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <select id="Select_Tj" runat="server" onchange="go_query('Select_Tj', this.value)"><option value="1">按玩法</option><option value="2">按金额</option></select>
  <select id="Select_Order" runat="server" onchange="go_query('Select_Order', this.value)"><option value="1">升序</option><option value="2">降序</option></select>
  第 <select id="DDPage" runat="server" onchange="go_query('Pageid', this.value)"></select> 页，共
  <asp:Label ID="ContSumPage" runat="server" /> 页
  <asp:Label ID="LabReftime" runat="server" />
  <select id="retime" runat="server"><option value="0">不刷新</option></select>
  <table id="TableA" runat="server" border="1" cellspacing="0">
    <tr><th>号码</th><th>玩法</th><th>注数</th><th>金额</th><th>赔率</th><th>可赢</th><th>退水%</th><th>退水</th><th>占成</th><th>占成金额</th><th>走单成数</th></tr>
    <tr><td>小计</td><td></td><td id="TdtmnoCount_a" runat="server"></td><td id="Tdtmje_a" runat="server"></td><td></td><td id="TdTmTypePlje_a" runat="server"></td><td></td><td id="TdTmTypeFs_a" runat="server"></td><td></td><td id="TdTmjePercent_a" runat="server"></td><td></td></tr>
    <tr><td>总计</td><td></td><td id="TdtmnoCount_s" runat="server"></td><td id="Tdtmje_s" runat="server"></td><td></td><td id="TdTmTypePlje_s" runat="server"></td><td></td><td id="TdTmTypeFs_s" runat="server"></td><td></td><td id="TdTmjePercent_s" runat="server"></td><td></td></tr>
  </table>
  <input type="text" id="WagerTxt" runat="server" style="display:none" />
  <input type="text" id="TxtButData" runat="server" style="display:none" />
  <asp:Button ID="ButOk" runat="server" Text="提交走单" OnClientClick="return build_wager()" OnClick="ButOk_Click" />
</form>
</body>
</html>
