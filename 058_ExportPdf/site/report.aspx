<%@ Page Language="C#" AutoEventWireup="true" Inherits="ExportPdf.report" %>
<!DOCTYPE html>
<html>
<head><title>Export to PDF</title></head>
<body>
    <form id="form1" runat="server">
        <a href="report.pdf">report.pdf</a>
    </form>
</body>
</html>
