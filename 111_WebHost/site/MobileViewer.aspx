<%@ Page Language="C#" %>
<%@ Register Assembly="Stimulsoft.Report.Mobile" Namespace="Stimulsoft.Report.Mobile" TagPrefix="sti" %>
<script runat="server">
    // The mobile viewer shows Reports/Orders.mrt with the orders of the page.
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["stimulsoft_action"] != null) return;
        var report = new Stimulsoft.Report.StiReport();
        report.Load(Server.MapPath("~/Reports/Orders.mrt"));
        report.RegData("Orders", Orders.Table());
        Viewer.Report = report;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mobile viewer</title></head>
<body>
    <form id="form1" runat="server">
        <sti:StiMobileViewer ID="Viewer" runat="server" />
    </form>
</body>
</html>
