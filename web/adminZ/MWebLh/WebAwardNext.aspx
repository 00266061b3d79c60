<%@ Page Language="C#" Inherits="adminZ_MWebLh_WebAwardNext" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>下期开奖设置</title></head>
<body>
<form id="form1" runat="server">
  服务器时间 <span id="ServerDate" runat="server"></span> <asp:Label ID="labMsgbox" runat="server" ForeColor="Red" />
  <table border="1" cellspacing="0">
    <tr><td>期数</td><td><asp:TextBox ID="Ttmwinno" runat="server" /> 名称 <asp:TextBox ID="TtmwinName" runat="server" /></td></tr>
    <tr><td>开奖时间</td><td><asp:TextBox ID="Ttmwindate" runat="server" /> <input type="text" id="TtmwindateTH" runat="server" size="2" />:<input type="text" id="TtmwindateTM" runat="server" size="2" /></td></tr>
    <tr><td>开盘时间</td><td><asp:TextBox ID="Ttmwinstart" runat="server" /> <input type="text" id="TtmwinstartTH" runat="server" size="2" />:<input type="text" id="TtmwinstartTM" runat="server" size="2" /></td></tr>
    <tr><td>封盘时间</td><td><asp:TextBox ID="Ttmwinzmend" runat="server" /> <input type="text" id="TtmwinzmendTH" runat="server" size="2" />:<input type="text" id="TtmwinzmendTM" runat="server" size="2" /></td></tr>
    <tr><td>收盘时间</td><td><asp:TextBox ID="Ttmwinend" runat="server" /> <input type="text" id="TtmwinendTH" runat="server" size="2" />:<input type="text" id="TtmwinendTM" runat="server" size="2" /></td></tr>
    <tr><td>会员信息</td><td><asp:TextBox ID="Ttmwinmemo" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td>管理信息</td><td><asp:TextBox ID="TtmManageMemo" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td>自动</td><td><asp:CheckBox ID="ChkAutoextPlayWin" runat="server" Text="自动开盘" /> <asp:CheckBox ID="ChkAutoextClearZreo" runat="server" Text="自动清零" />
      延时 <input type="text" id="TxtDelayTime" runat="server" /> 开奖网址 <input type="text" id="TxtUrlWinNoInfo" runat="server" /></td></tr>
    <tr><td>设置时间</td><td><asp:Label ID="TManageDate" runat="server" /></td></tr>
  </table>
  <asp:Button ID="ButData" runat="server" Text="保存下一期" OnClick="ButData_Click" />
  <asp:Button ID="ButMessage" runat="server" Text="保存信息" OnClick="ButMessage_Click" />
  <input type="button" id="CmdCancel" runat="server" value="返回" />
  <table border="1" cellspacing="0">
    <thead><tr><th>期数</th><th>名称</th><th>开奖时间</th><th>开盘时间</th><th>封盘时间</th><th>收盘时间</th><th>管理员</th><th>状态</th><th></th></tr></thead>
    <tbody id="MyTbody" runat="server"></tbody>
  </table>
</form>
</body>
</html>
