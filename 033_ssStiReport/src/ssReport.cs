/*
 * Wraps one Stimulsoft StiReport that every method reloads from a report template file and
 * renders, then exports to a PDF file, prints, or exports to PDF after binding data read from an
 * XML file.
 */
using System.Data;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;

namespace ssStiReport
{
	public class ssReport
	{
		private StiReport myReport;

		public ssReport()
		{
			myReport = new StiReport();
		}
		~ssReport()
		{
			myReport = null;
		}

		public void exportPdf(string nomeFileReport, string nomeFilePdf)
		{
			myReport.Load(nomeFileReport);
			myReport.Render(false);
			myReport.ExportDocument(StiExportFormat.Pdf, nomeFilePdf);
		} // end exportPdf()

		public void print(string nomeFileReport)
		{
			myReport.Load(nomeFileReport);
			myReport.Render();
			myReport.Print(false);
		} // end print()

		public void exportXmlPdf(string nomeFileReport, string nomeFileXml, string nomeFilePdf)
		{
			DataSet ds = new DataSet();
			ds.ReadXml(nomeFileXml);

			myReport.Load(nomeFileReport);
			// The XML data is registered after loading and before rendering, so the rendered pages
			// are built from it.
			myReport.RegData(ds);
			myReport.Render(false);
			myReport.ExportDocument(StiExportFormat.Pdf, nomeFilePdf);
		} // end exportXmlPdf()

	} // end class ssReport
} // end namespace ssStiReport
