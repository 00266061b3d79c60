<%@ Page Language="C#" Inherits="Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理登录</title></head>
<body>
<form id="form1" runat="server">
  <asp:Panel ID="PanLogin" runat="server">
    帐号 <asp:TextBox ID="TxtAdminId" runat="server" />
    密码 <asp:TextBox ID="TxtPwd" runat="server" TextMode="Password" />
    <asp:Button ID="ButLogin" runat="server" Text="登录" OnClick="ButLogin_Click" />
  </asp:Panel>
  <asp:Label ID="LabMsg" runat="server" ForeColor="Red" />
  <asp:Literal ID="LitLinks" runat="server" />
</form>
</body>
</html>
