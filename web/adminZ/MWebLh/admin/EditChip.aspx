<%@ Page Language="C#" Inherits="adminZ_MWebLh_admin_EditChip" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改注单</title></head>
<body>
<form id="form1" runat="server">
  <table border="1" cellspacing="0">
    <tr><td>注单号</td><td><asp:Label ID="TableTit" runat="server" /></td></tr>
    <tr><td>会员</td><td><asp:Label ID="DLParentAdminId" runat="server" /></td></tr>
    <tr><td>玩法</td><td><select id="SelectTm" runat="server"></select><input type="hidden" id="TxtItemValue" runat="server" /></td></tr>
    <tr><td>下注内容</td><td><asp:TextBox ID="TxttmnoMemo" runat="server" /></td></tr>
    <tr><td>号码值</td><td><asp:TextBox ID="TxttmnoValue" runat="server" /></td></tr>
    <tr><td>金额</td><td><asp:TextBox ID="Txttmwinje" runat="server" /></td></tr>
    <tr><td>赔率</td><td><asp:TextBox ID="TxttmplValue" runat="server" /></td></tr>
  </table>
  <asp:Button ID="ButData" runat="server" Text="保存" OnClick="ButData_Click" />
</form>
</body>
</html>
