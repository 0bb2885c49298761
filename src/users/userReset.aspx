<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="userReset.aspx.cs" Inherits="users_userReset" %>
<!DOCTYPE html>
<html>
<head><title>Change Password</title></head>
<body>
<form id="form1" runat="server">
<h2>Change Password</h2>
<p><asp:Label ID="lblNote" runat="server" /></p>
<p>Account: <asp:TextBox ID="txtAccount" runat="server" /></p>
<p>Current password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
<p>New password: <asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" /></p>
<p>Repeat new password: <asp:TextBox ID="txtNewPassword2" runat="server" TextMode="Password" /></p>
<asp:Button ID="btnSubmit" runat="server" Text="Change Password" OnClick="btnSubmit_Click" />
<p><asp:Label ID="lblPWText" runat="server" /> <asp:Label ID="lblDone" runat="server" /></p>
<p><a href="CitizenMain.aspx">Back to the account</a></p>
</form>
</body>
</html>
