<%@ Page Language="C#" AutoEventWireup="true" Inherits="Navigator.Web.MobileViewer" %>
<%@ Register Assembly="Stimulsoft.Report.Mobile" Namespace="Stimulsoft.Report.Mobile" TagPrefix="sti" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Viewer</title></head>
<body>
    <form id="form2" runat="server">
        <sti:StiMobileViewer ID="StiCloudReportsMobileViewer" runat="server" />
    </form>
</body>
</html>
