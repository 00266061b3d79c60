<%@ Page Language="C#" Inherits="adminZ_MWebLh_ztoday_chip_hotspot" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>特码补货</title></head>
<body>
<form id="form1" runat="server">
  第 <span id="Labtmwinno" runat="server"></span> 期 开奖 <span id="Labtmwindate" runat="server"></span>
  现在 <asp:Label ID="LabNowDate" runat="server" />
  信用额度 <asp:Label ID="Labxynd" runat="server" /> 可用 <asp:Label ID="LabXyndyy" runat="server" />
  <table id="glist_table" runat="server" border="1" cellspacing="0">
    <tr><td>
      <select id="Select_Gf" runat="server"><option value="1">全额</option><option value="2">占成</option></select>
      <select id="Select_Item" runat="server"><option value="1">按号码</option><option value="2">按金额</option></select>
      <select id="Select_Order" runat="server"><option value="1">升序</option><option value="2">降序</option></select>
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
    </td></tr>
    <tr><td><iframe src="ztoday_chip_hotspot_data.aspx" style="width:100%;height:120px"></iframe></td></tr>
    <tr><td>补货上限 <asp:TextBox ID="TxtMaxMoney" runat="server" />
      <input type="button" id="ButMaxChipWinMoney" runat="server" value="保存上限" onserverclick="ButMaxChipWinMoney_ServerClick" /></td></tr>
    <tr><td>补货 (号码/金额;) <input type="text" id="WagerTxt" runat="server" />
      <input type="text" id="TxtButData" runat="server" style="display:none" />
      <asp:Button ID="ButSaveCje" runat="server" Text="补货" OnClick="ButSaveCje_Click" /></td></tr>
  </table>
</form>
</body>
</html>
