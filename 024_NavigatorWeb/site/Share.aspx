<%@ Page Language="C#" AutoEventWireup="true" Inherits="Navigator.Web.Share" %>
<%@ Register Assembly="Stimulsoft.Report.Web" Namespace="Stimulsoft.Report.Web" TagPrefix="sti" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Viewer</title></head>
<body>
    <form id="form1" runat="server">
        <sti:DorlaRelViewer ID="StiCloudReportsShareViewer" runat="server" OnGetReport="StiCloudReportsShareViewer_GetReport" />
    </form>
</body>
</html>
