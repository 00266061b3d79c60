<%@ Page Language="C#" Inherits="adminZ_MWebLh_WebTmProperty_Edit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>生肖五行</title></head>
<body>
<form id="Form1" runat="server">
  <asp:Label ID="TableTit" runat="server" Text="生肖号码" />
  <table border="1" cellspacing="0">
    <tr><td>鼠</td><td><asp:TextBox ID="TDsx1" runat="server" /></td><td>马</td><td><asp:TextBox ID="TDsx7" runat="server" /></td></tr>
    <tr><td>牛</td><td><asp:TextBox ID="TDsx2" runat="server" /></td><td>羊</td><td><asp:TextBox ID="TDsx8" runat="server" /></td></tr>
    <tr><td>虎</td><td><asp:TextBox ID="TDsx3" runat="server" /></td><td>猴</td><td><asp:TextBox ID="TDsx9" runat="server" /></td></tr>
    <tr><td>兔</td><td><asp:TextBox ID="TDsx4" runat="server" /></td><td>鸡</td><td><asp:TextBox ID="TDsx10" runat="server" /></td></tr>
    <tr><td>龙</td><td><asp:TextBox ID="TDsx5" runat="server" /></td><td>狗</td><td><asp:TextBox ID="TDsx11" runat="server" /></td></tr>
    <tr><td>蛇</td><td><asp:TextBox ID="TDsx6" runat="server" /></td><td>猪</td><td><asp:TextBox ID="TDsx12" runat="server" OnTextChanged="TDsx12_TextChanged" /></td></tr>
  </table>
  <asp:Button ID="ButData" runat="server" Text="保存生肖" OnClick="ButData_Click" />
  <table border="1" cellspacing="0">
    <tr><td>金</td><td><asp:TextBox ID="TDsx32" runat="server" /></td></tr>
    <tr><td>木</td><td><asp:TextBox ID="TDsx33" runat="server" /></td></tr>
    <tr><td>水</td><td><asp:TextBox ID="TDsx34" runat="server" /></td></tr>
    <tr><td>火</td><td><asp:TextBox ID="TDsx35" runat="server" /></td></tr>
    <tr><td>土</td><td><asp:TextBox ID="TDsx36" runat="server" /></td></tr>
  </table>
  <asp:Button ID="ButDataWX" runat="server" Text="保存五行" OnClick="ButDataWX_Click" />
</form>
</body>
</html>
