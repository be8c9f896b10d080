<%@ Page Language="C#" AutoEventWireup="true" Inherits="Navigator.Web.Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Navigator</title></head>
<body><a href="Main.aspx">Main.aspx</a></body>
</html>
