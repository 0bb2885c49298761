<%@ Page Language="C#" %>
<%-- Stand-in for the online payment site (Link2Gov): it shows the payment request it received, takes no payment, and leads back. --%>
<!DOCTYPE html>
<html>
<head><title>Online Payment (stand-in)</title></head>
<body>
<h2>Online Payment (stand-in)</h2>
<p>Account: <%= HttpUtility.HtmlEncode(Request["UserPart1"]) %><br />
Invoices: <%= HttpUtility.HtmlEncode(Request["UserPart2"]) %><br />
Amount: <%= HttpUtility.HtmlEncode(Request["PaymentAmount"]) %></p>
<p>This stand-in takes no payment: nothing was paid.</p>
<p><a href="<%= HttpUtility.HtmlAttributeEncode(Request["CancelUrl"]) %>">Back to the account</a></p>
</body>
</html>
