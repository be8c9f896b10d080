/*
 * Makes a separate copy of a report by saving it to a memory stream and loading that stream into a
 * new report of the configured base type.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.IO;

namespace ObtaFen.Controls
{
    public static class StiReportCopyHelper
    {
        #region Methods
        public static StiReport Copy(StiReport report)
        {
            var isReportModified = report.IsModified;

            // The resources are swapped for an empty collection while saving, so the stream does
            // not carry them. The originals and the IsModified flag are restored right after,
            // leaving the source report as it was.
            var resources = report.Dictionary.Resources;
            report.Dictionary.Resources = new StiResourcesCollection();

            var stream = new MemoryStream();
            report.Save(stream);
            stream.Seek(0, SeekOrigin.Begin);

            report.Dictionary.Resources = resources;
            report.IsModified = isReportModified;

            var newReport = StiActivator.CreateObject(StiOptions.Engine.BaseReportType) as StiReport;
            newReport.Load(stream);
            // The copy registers the source's data and business-object stores rather than copying
            // them, and it gets a clone of the resources.
            newReport.RegData(report.DataStore, false);
            newReport.RegBusinessObject(report.BusinessObjectsStore, false);
            newReport.Dictionary.Resources = resources.Clone() as StiResourcesCollection;

            newReport.LoadFonts();
            // The copy starts with one empty rendered page.
            newReport.RenderedPages.Add(new StiPage(newReport));

            return newReport;
        }
        #endregion
    }
}
