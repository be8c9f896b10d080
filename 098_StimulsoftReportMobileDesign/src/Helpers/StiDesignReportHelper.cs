using System.Collections;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// The report as the mobile designer's client reads it: the report's settings, its pages with their components
    /// (each with its place, parent, children, picture and properties) and its dictionary, as the JSON objects
    /// of the report editing (StiReportEdit).
    /// </summary>
    internal class StiDesignReportHelper
    {
        #region Fields
        private readonly StiReport report;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the whole report: "properties", "pages" (each as GetPage gives it) and "dictionary".
        /// </summary>
        public Hashtable GetReportToObject()
        {
            var pages = new ArrayList();
            for (var index = 0; index < report.Pages.Count; index++)
                pages.Add(GetPage(index));

            return new Hashtable
            {
                ["reportGuid"] = report.ReportGuid,
                ["properties"] = StiReportEdit.GetReportProperties(report),
                ["pages"] = pages,
                ["dictionary"] = StiDictionaryHelper.GetDictionaryTree(report)
            };
        }

        /// <summary>
        /// Returns the page of the index: its name, index, properties and components.
        /// </summary>
        public Hashtable GetPage(int pageIndex)
        {
            var page = report.Pages[pageIndex];
            var zoom = report.Info.Zoom;

            var components = new ArrayList();
            foreach (StiComponent component in page.GetComponents())
            {
                components.Add(new Hashtable
                {
                    ["name"] = component.Name,
                    ["typeComponent"] = component.GetType().Name,
                    ["componentRect"] = StiReportEdit.GetComponentRect(component),
                    ["parentName"] = StiReportEdit.GetParentName(component),
                    ["parentIndex"] = StiReportEdit.GetParentIndex(component).ToString(),
                    ["componentIndex"] = StiReportEdit.GetComponentIndex(component).ToString(),
                    ["childs"] = StiReportEdit.GetAllChildComponents(component),
                    ["svgContent"] = StiReportEdit.GetSvgContent(component, zoom),
                    ["pageName"] = page.Name,
                    ["properties"] = StiReportEdit.GetAllProperties(component)
                });
            }

            return new Hashtable
            {
                ["name"] = page.Name,
                ["pageIndex"] = pageIndex.ToString(),
                ["properties"] = StiReportEdit.GetAllProperties(page),
                ["components"] = components
            };
        }
        #endregion

        public StiDesignReportHelper(StiReport report)
        {
            this.report = report;
        }
    }
}
