/*
 * Copies a report by saving it to a memory stream and loading that stream into a new instance of
 * the configured base report type. It then carries over the resources, the non-report data and the
 * business objects from the source.
 */
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Controls
{
	/// <summary>
	/// Provide helper methods for copying a report.
	/// </summary>
	public static class StiReportCopyHelper
	{
		/// <summary>
		/// Create a copy of the specified report.
		/// </summary>
		public static StiReport Copy(StiReport report)
		{
            bool isModified = report.IsModified;
            StiResourcesCollection resources = report.Dictionary.Resources;
			// The resources are swapped for an empty collection so the saved stream leaves them
			// out. The original collection and the IsModified flag are restored right after the
			// save.
			report.Dictionary.Resources = new StiResourcesCollection();

			var stream = new MemoryStream();
			report.Save(stream);
			stream.Seek(0, SeekOrigin.Begin);

			report.Dictionary.Resources = resources;
			report.IsModified = isModified;

			var report1 = StiActivator.CreateObject(StiOptions.Engine.BaseReportType) as StiReport;
			report1.Load(stream);

			// Only data entries that are not report data are added to the copy's data store.
			foreach (StiData data in report.Dictionary.DataStore)
			{
				if (!data.IsReportData)
					report1.Dictionary.DataStore.Add(data);
			}

			report1.RegBusinessObject(report.BusinessObjectsStore, false);

            // The resource objects held before the save are added to the copy's dictionary.
            foreach (StiResource resource in resources)
				report1.Dictionary.Resources.Add(resource);

			report1.LoadFonts();

            // The copy receives one new page in its rendered pages.
            report1.RenderedPages.Add(new Stimulsoft.Report.Components.StiPage(report1));
			return report1;
		}

	}
}
