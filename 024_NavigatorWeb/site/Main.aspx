<%@ Page Language="C#" AutoEventWireup="true" Inherits="Navigator.Web.Main" %>
<%@ Register Assembly="Stimulsoft.Client.Web" Namespace="Stimulsoft.Client.Web" TagPrefix="sti" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Navigator</title></head>
<body>
    <form id="form1" runat="server">
        <sti:StiCloudReportsWebClient ID="StiCloudReportsWebClient" runat="server" />
    </form>
</body>
</html>
