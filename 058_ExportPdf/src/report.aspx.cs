/*
 * On every page load, renders the PedidoV2 report template and saves it as a PDF at the site root,
 * buffering the export in memory first.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Drawing;
using System.IO;
using Stimulsoft.Report.Dictionary;

namespace ExportPdf
{
    public class report : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            var stream = new MemoryStream();
            StiReport report = new StiReport();

            report.Load(Server.MapPath("~/Formats/PedidoV2.mrt"));
            // Rendering builds the report's pages, and the export below writes those rendered
            // pages.
            report.Render();


            StiPdfExportSettings settings = new StiPdfExportSettings();

            report.ExportDocument(Stimulsoft.Report.StiExportFormat.Pdf, stream, settings);

            // FileMode.Create overwrites any earlier report.pdf on each request.
            using (FileStream fileStream = new FileStream(Server.MapPath("~/report.pdf"), FileMode.Create, FileAccess.Write))
            {
                stream.WriteTo(fileStream);
            }
        }
    }
}
