<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FISJump.aspx.cs" Inherits="users_FISJump" %>
<!DOCTYPE html>
<html>
<head><title>Online Payment</title></head>
<body>
<form id="form1" runat="server">
<p id="PostTop" runat="server"></p>
<p id="PostMiddle" runat="server"></p>
<p id="PostBottom" runat="server"></p>
<asp:Button ID="btnContinue" runat="server" Text="Continue" OnClick="btnContinue_Click" />
</form>
</body>
</html>
