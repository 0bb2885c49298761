<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserTest.aspx.cs" Inherits="users_UserTest" %>
<!DOCTYPE html>
<html>
<head><title>Alarm School Test</title></head>
<body>
<form id="form1" runat="server">
<h2><asp:Label ID="lblLabel1" runat="server" Text="Alarm School Test" /></h2>
<asp:Panel ID="Panel1" runat="server" />
<asp:Button ID="btnOK1" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
