<%@ Page Language="C#" %>
<%@ Register Assembly="Stimulsoft.Report.MobileDesign" Namespace="Stimulsoft.Report.MobileDesign" TagPrefix="sti" %>
<script runat="server">
    // The mobile designer edits Reports/Orders.mrt: it opens it (GetReport) and saves it back (SaveReport).
    string TemplatePath { get { return Server.MapPath("~/Reports/Orders.mrt"); } }

    protected void Designer_GetReport(object sender, Stimulsoft.Report.Web.StiReportDataEventArgs e)
    {
        e.Report = new Stimulsoft.Report.StiReport();
        e.Report.Load(TemplatePath);
    }

    protected void Designer_SaveReport(object sender, Stimulsoft.Report.Web.StiSaveReportEventArgs e)
    {
        e.Report.Save(TemplatePath);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mobile designer</title></head>
<body>
    <form id="form1" runat="server">
        <sti:StiMobileDesigner ID="Designer" runat="server" OnGetReport="Designer_GetReport" OnSaveReport="Designer_SaveReport" />
    </form>
</body>
</html>
