<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="userSchool.aspx.cs" Inherits="users_userSchool" %>
<!DOCTYPE html>
<html>
<head><title>Alarm School</title></head>
<body>
<form id="form1" runat="server">
<h2>Alarm School</h2>
<asp:Panel ID="Panel1" runat="server" />
<p>Lesson <asp:Label ID="lblCurrentPage" runat="server" /></p>
<asp:Button ID="btnFirst" runat="server" Text="First" OnClick="btnFirst_Click" />
<asp:Button ID="btnPrevious" runat="server" Text="Previous" OnClick="btnPrevious_Click" />
<asp:Button ID="btnNext" runat="server" Text="Next" OnClick="btnNext_Click" />
<asp:Button ID="btnLast" runat="server" Text="Last" OnClick="btnLast_Click" />
<asp:Button ID="btnTakeSchool" runat="server" Text="Take the Test" OnClick="btnTakeSchool_Click" />
</form>
</body>
</html>
