<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CitizenMain.aspx.cs" Inherits="users_CitizenMain" %>
<!DOCTYPE html>
<html>
<head><title>Alarm Account</title></head>
<body>
<form id="form1" runat="server">
<h2>Alarm Account <asp:Label ID="lblAccount" runat="server" /></h2>
<p><asp:Label ID="lblNameAddress" runat="server" /></p>
<p>False alarms: <asp:Label ID="lblFAs" runat="server" /><br />Amount owed: <asp:Label ID="lblOwed" runat="server" /></p>
<p><asp:Label ID="lblNote" runat="server" /></p>
<asp:GridView ID="grdOwed" runat="server">
<Columns><asp:TemplateField HeaderText="Pay Now"><ItemTemplate><asp:CheckBox ID="ckPayNow" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<asp:Button ID="btnSubmit" runat="server" Text="Pay Selected Invoices" OnClick="btnSubmit_Click" />
<p><a href="../History/History2.aspx">Account history</a> | <a href="userSchool.aspx">Alarm school</a> | <a href="userReset.aspx">Change password</a></p>
</form>
</body>
</html>
