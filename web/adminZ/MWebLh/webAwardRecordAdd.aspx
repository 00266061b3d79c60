<%@ Page Language="C#" Inherits="adminZ_MWebLh_webAwardRecordAdd" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>开奖记录录入</title>
<script type="text/javascript">
// TmNoN keeps the count of the filled number boxes.
function count_numbers() {
  var n = 0;
  for (var i = 1; i <= 7; i++) if (document.getElementById('TextBox' + i).value.trim() != '') n++;
  document.getElementById('TmNoN').value = n;
  return true;
}
</script>
</head>
<body>
<form id="form1" runat="server">
  期数 <asp:TextBox ID="Ttmwinno" runat="server" /> 名称 <asp:TextBox ID="TtmwinName" runat="server" />
  日期 <asp:TextBox ID="Ttmwindate" runat="server" /><br />
  号码 <asp:TextBox ID="TextBox1" runat="server" Width="30" onchange="count_numbers()" /> <asp:TextBox ID="TextBox2" runat="server" Width="30" onchange="count_numbers()" /> <asp:TextBox ID="TextBox3" runat="server" Width="30" onchange="count_numbers()" /> <asp:TextBox ID="TextBox4" runat="server" Width="30" onchange="count_numbers()" /> <asp:TextBox ID="TextBox5" runat="server" Width="30" onchange="count_numbers()" /> <asp:TextBox ID="TextBox6" runat="server" Width="30" onchange="count_numbers()" /> <asp:TextBox ID="TextBox7" runat="server" Width="30" onchange="count_numbers()" /> 
  <asp:TextBox ID="TmNoN" runat="server" Text="0" style="display:none" />
  <asp:Button ID="TmOk" runat="server" Text="写入" OnClientClick="return count_numbers()" OnClick="TmOk_Click" />
  <input type="button" id="CmdCancel" runat="server" value="返回" />
</form>
</body>
</html>
