<%@ Page Language="C#" Inherits="adminZ_MWebLh_ztoday_chip_hotspot_small" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>特码玩法</title></head>
<body>
<form id="form1" runat="server">
  <input type="checkbox" id="chkall" runat="server" />全部
  <input type="checkbox" id="Chktm0" runat="server" value="01" />特码
  <input type="checkbox" id="Chktm1" runat="server" value="02" />单双
  <input type="checkbox" id="Chktm2" runat="server" value="03" />大小
  <input type="checkbox" id="Chktm3" runat="server" value="04" />合数单双
  <input type="checkbox" id="Chktm4" runat="server" value="15" />生肖
  <input type="checkbox" id="Chktm5" runat="server" value="20" />六肖
  <input type="checkbox" id="Chktm6" runat="server" value="14" />波色
  <input type="checkbox" id="Chktm7" runat="server" value="21" />半波
  <input type="checkbox" id="Chktm8" runat="server" value="25" />25
  <input type="checkbox" id="Chktm9" runat="server" value="41" />特码B
</form>
</body>
</html>
