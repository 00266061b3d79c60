<%@ Page Language="C#" Inherits="adminZ_MWebLh_ztoday_chip_hotspot" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>特码补货</title><script src="page.js"></script></head>
<body>
<form id="form1" runat="server">
  第 <span id="Labtmwinno" runat="server"></span> 期 开奖 <span id="Labtmwindate" runat="server"></span>
  现在 <asp:Label ID="LabNowDate" runat="server" />
  信用额度 <asp:Label ID="Labxynd" runat="server" /> 可用 <asp:Label ID="LabXyndyy" runat="server" />
  <table id="glist_table" runat="server" border="1" cellspacing="0">
    <tr><td>
      <select id="Select_Gf" runat="server" onchange="go_query('tmGf', this.value)"><option value="1">全额</option><option value="2">占成</option></select>
      <select id="Select_Item" runat="server" onchange="go_query('tmItem', this.value)"><option value="1">按号码</option><option value="2">按金额</option></select>
      <select id="Select_Order" runat="server" onchange="go_query('tmOrder', this.value)"><option value="1">升序</option><option value="2">降序</option></select>
  <input type="checkbox" id="chkall" runat="server" onclick="go_classes(this)" />全部
  <input type="checkbox" id="Chktm0" runat="server" value="01" onclick="go_classes(this)" />特码
  <input type="checkbox" id="Chktm1" runat="server" value="02" onclick="go_classes(this)" />单双
  <input type="checkbox" id="Chktm2" runat="server" value="03" onclick="go_classes(this)" />大小
  <input type="checkbox" id="Chktm3" runat="server" value="04" onclick="go_classes(this)" />合数单双
  <input type="checkbox" id="Chktm4" runat="server" value="15" onclick="go_classes(this)" />生肖
  <input type="checkbox" id="Chktm5" runat="server" value="20" onclick="go_classes(this)" />六肖
  <input type="checkbox" id="Chktm6" runat="server" value="14" onclick="go_classes(this)" />波色
  <input type="checkbox" id="Chktm7" runat="server" value="21" onclick="go_classes(this)" />半波
  <input type="checkbox" id="Chktm8" runat="server" value="25" onclick="go_classes(this)" />25
  <input type="checkbox" id="Chktm9" runat="server" value="41" onclick="go_classes(this)" />特码B
    </td></tr>
    <tr><td><table id="hotspot" border="1" cellspacing="0"></table></td></tr>
    <tr><td>补货上限 <asp:TextBox ID="TxtMaxMoney" runat="server" />
      <input type="button" id="ButMaxChipWinMoney" runat="server" value="保存上限" onserverclick="ButMaxChipWinMoney_ServerClick" /></td></tr>
    <tr><td>补货 (号码/金额;) <input type="text" id="WagerTxt" runat="server" />
      <input type="text" id="TxtButData" runat="server" style="display:none" />
      <asp:Button ID="ButSaveCje" runat="server" Text="补货" OnClick="ButSaveCje_Click" /></td></tr>
  </table>
</form>
<script>
// The classes to show: "all", or the checked ones as "01.02.".
function go_classes(box) {
  var list = '';
  for (var i = 0; i <= 9; i++) {
    var c = document.getElementById('Chktm' + i);
    if (c.checked) list += c.value + '.';
  }
  go_query('tmclassid', box.id == 'chkall' || list == '' ? 'all' : list);
}
// The numbers for this page's choices, a row each (number/odds/stake/rebate/supplement), and the totals.
var feed = new XMLHttpRequest();
feed.open('GET', 'ztoday_chip_hotspot_data.aspx' + location.search);
feed.onload = function () {
  var text = feed.responseText, html;
  if (text.indexOf('GetMessage=') == 0) {
    var parts = text.substring(11).split(';');
    html = '<tr><th>号码</th><th>赔率</th><th>金额</th><th>退水</th><th>补货</th></tr>';
    for (var i = 0; i < parts.length - 1; i++) html += '<tr><td>' + parts[i].split('/').join('</td><td>') + '</td></tr>';
    html += '<tr><td>总计</td><td></td><td>' + parts[parts.length - 1].split('/').join('</td><td>') + '</td></tr>';
  } else {
    html = '<tr><td>' + decodeURIComponent(text.replace('TmData-Error~', '').replace(/\+/g, ' ')) + '</td></tr>';
  }
  document.getElementById('hotspot').innerHTML = html;
};
feed.send();
</script>
</body>
</html>
