<%@ Page Language="C#" AutoEventWireup="true" Inherits="Navigator.Web.Designer" %>
<%@ Register Assembly="Stimulsoft.Report.Web" Namespace="Stimulsoft.Report.Web" TagPrefix="sti" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Designer</title></head>
<body>
    <form id="form1" runat="server">
        <sti:DorlaRelDesigner ID="StiCloudReportsDesigner" runat="server" />
    </form>
</body>
</html>
