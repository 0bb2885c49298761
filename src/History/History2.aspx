<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="History2.aspx.cs" Inherits="History_History2" %>
<%@ Register TagPrefix="stub" Namespace="Stubs" Assembly="AlarmCitizen" %>
<!DOCTYPE html>
<html>
<head><title>Account History</title></head>
<body>
<stub:ReportWindow ID="c1rpt" runat="server" />
</body>
</html>
