<%@ Page Language="C#" %>
<%@ Register Assembly="Stimulsoft.Report.Web" Namespace="Stimulsoft.Report.Web" TagPrefix="sti" %>
<script runat="server">
    // The web designer edits Reports/Orders.mrt: it opens it (GetReport), saves it back (SaveReport) and previews it
    // with the orders of the page (PreviewReport).
    string TemplatePath { get { return Server.MapPath("~/Reports/Orders.mrt"); } }

    protected void Designer_GetReport(object sender, StiReportDataEventArgs e)
    {
        e.Report = new Stimulsoft.Report.StiReport();
        e.Report.Load(TemplatePath);
    }

    protected void Designer_SaveReport(object sender, StiSaveReportEventArgs e)
    {
        e.Report.Save(TemplatePath);
        e.ErrorCode = 0;
    }

    protected void Designer_PreviewReport(object sender, StiReportDataEventArgs e)
    {
        e.Report.RegData("Orders", Orders.Table());
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Web designer</title></head>
<body>
    <form id="form1" runat="server">
        <sti:DorlaRelDesigner ID="Designer" runat="server" OnGetReport="Designer_GetReport" OnSaveReport="Designer_SaveReport" OnPreviewReport="Designer_PreviewReport" />
    </form>
</body>
</html>
