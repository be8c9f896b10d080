using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The answers of the Flash components on ASP.NET Core that carry a report: its template, its rendered document
    /// (the snapshot), its code and the image of a component. They are XML containers, as the Flash client reads them.
    /// </summary>
    public class StiReportHelperFx
    {
        /// <summary>
        /// The template in a Container with an optional error string and the IsModified flag.
        /// </summary>
        public static DorlaRelActionResult GetReportTemplateResult(StiRequestParams requestParams, StiReport report, string errorString)
        {
            if (report == null) return new DorlaRelActionResult();

            var doc = CreateContainer(out var root);
            if (!string.IsNullOrEmpty(errorString)) AddElement(root, "ErrorString").InnerText = errorString;
            AddElement(root, "IsModified").InnerText = report.IsModified.ToString();
            AddElement(root, "ReportTemplate").InnerXml = GetRootXml(report.SaveToString());

            return DorlaRelActionResult.StringResult(requestParams, doc.OuterXml);
        }

        /// <summary>
        /// The rendered document of the report in a Container (ReportSnapshot); a drill-down or sorting answer says so.
        /// </summary>
        public static DorlaRelActionResult GetReportSnapshotResult(StiRequestParams requestParams, StiReport report)
        {
            if (report == null) return new DorlaRelActionResult();

            if (!report.IsRendered) report.Render(false);

            var doc = CreateContainer(out var root);
            var snapshot = AddElement(root, "ReportSnapshot");
            if (requestParams.Action == StiAction.DrillDown || requestParams.Action == StiAction.Sorting)
                snapshot.SetAttribute("type", requestParams.Action.ToString());
            snapshot.InnerXml = GetRootXml(report.SaveDocumentToString());

            return DorlaRelActionResult.StringResult(requestParams, doc.OuterXml);
        }

        /// <summary>
        /// Renders the report (a template) for the request, keeps the rendered report in the cache and answers its snapshot.
        /// </summary>
        public static DorlaRelActionResult GetInteractionResult(StiRequestParams requestParams, StiReport report)
        {
            if (report == null) return new DorlaRelActionResult();

            if (!report.IsDocument && !report.IsRendered)
            {
                try
                {
                    report.Render(false);
                }
                catch (global::System.Exception e)
                {
                    return DorlaRelActionResult.StringResult(requestParams, "ServerError:" + e.Message);
                }

                requestParams.Cache.Helper.SaveReportInternal(requestParams, report);
            }

            return GetReportSnapshotResult(requestParams, report);
        }

        public static DorlaRelActionResult GetReportCodeResult(StiRequestParams requestParams)
        {
            if (requestParams.Report == null) return new DorlaRelActionResult();

            return DorlaRelActionResult.StringResult(requestParams, requestParams.Report.SaveReportSourceCode());
        }

        /// <summary>
        /// The first component of the first page of the request's report (a chart or a rich text) as a half-size PNG.
        /// </summary>
        public static DorlaRelActionResult GetComponentImageResult(StiRequestParams requestParams)
        {
            var page = requestParams.Report?.Pages.Count > 0 ? requestParams.Report.Pages[0] : null;
            if (page == null || page.Components.Count == 0) return new DorlaRelActionResult();

            requestParams.Report.IsPageDesigner = true;
            var zoom = 0.5f;
            Image image = null;
            if (page.Components[0] is Stimulsoft.Report.Chart.StiChart chart) image = chart.GetImage(ref zoom, StiExportFormat.ImagePng);
            if (page.Components[0] is StiRichText rtf) image = rtf.GetImage(ref zoom, StiExportFormat.ImagePng);
            if (image == null) return new DorlaRelActionResult();

            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return new DorlaRelActionResult(stream.ToArray(), "image/png");
            }
        }

        private static XmlDocument CreateContainer(out XmlElement root)
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            root = doc.CreateElement("Container");
            doc.AppendChild(root);
            return doc;
        }

        private static XmlElement AddElement(XmlElement parent, string name)
        {
            var element = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// The root element of a saved report (its XML without the declaration).
        /// </summary>
        private static string GetRootXml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement.OuterXml;
        }
    }
}
