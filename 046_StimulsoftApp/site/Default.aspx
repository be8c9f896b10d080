<%@ Page Language="C#" AutoEventWireup="true" Inherits="StimulsoftApp._Default" %>
<%@ Register Assembly="Stimulsoft.Report.Web" Namespace="Stimulsoft.Report.Web" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Stimulsoft App</title>
</head>
<body>
    <form id="form1" runat="server">
        <cc1:DorlaRelViewer ID="DorlaRelViewer1" runat="server" />
    </form>
</body>
</html>
