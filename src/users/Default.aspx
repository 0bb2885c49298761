<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="users_Default" %>
<!DOCTYPE html>
<html>
<head><title>Alarm Account Sign In</title></head>
<body>
<form id="form1" runat="server">
<h2>Alarm Account Sign In</h2>
<p>Account Number: <asp:TextBox ID="txtAlarmNo" runat="server" /></p>
<p>Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
<asp:Button ID="btnSignIn" runat="server" Text="Sign In" OnClick="btnSignIn_Click" />
<p><asp:Label ID="lblNote" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
