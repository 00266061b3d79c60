<%@ Page Language="C#" Inherits="adminZ_MWebLh_WebStartWin" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>开奖派奖</title></head>
<body>
<form id="Form1" runat="server">
  <table id="Table1" runat="server" border="1" cellspacing="0">
    <tr><td id="TD1" runat="server" colspan="2"></td></tr>
    <tr><td>号码</td><td><asp:TextBox ID="TextBox1" runat="server" Width="30" ReadOnly="true" /> <asp:TextBox ID="TextBox2" runat="server" Width="30" ReadOnly="true" /> <asp:TextBox ID="TextBox3" runat="server" Width="30" ReadOnly="true" /> <asp:TextBox ID="TextBox4" runat="server" Width="30" ReadOnly="true" /> <asp:TextBox ID="TextBox5" runat="server" Width="30" ReadOnly="true" /> <asp:TextBox ID="TextBox6" runat="server" Width="30" ReadOnly="true" /> <asp:TextBox ID="TextBox7" runat="server" Width="30" ReadOnly="true" /> </td></tr>
    <tr><td>总和</td><td><asp:TextBox ID="TmSum" runat="server" ReadOnly="true" /></td></tr>
    <tr><td>特码大小 / 单双 / 合数单双</td><td><asp:TextBox ID="TmZmDa" runat="server" ReadOnly="true" /> <asp:TextBox ID="TmZmXa" runat="server" ReadOnly="true" /> <asp:TextBox ID="TmZmHeda" runat="server" ReadOnly="true" /></td></tr>
    <tr><td>总和大小 / 单双</td><td><asp:TextBox ID="TmZmSumda" runat="server" ReadOnly="true" /> <asp:TextBox ID="TmZmSumxa" runat="server" ReadOnly="true" /></td></tr>
    <tr><td id="Msgbox" runat="server" colspan="2"></td></tr>
  </table>
  <asp:Button ID="ButDataWin" runat="server" Text="计算派奖" OnClick="ButDataWin_Click" />
</form>
</body>
</html>
