#region Using directives
using System.Collections.Generic;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// The services that the engine, the viewers and the designers list.
        /// </summary>
        public static partial class Services
        {
            /// <summary>
            /// Gets the export services that the export menus of the viewers and the designer
            /// list (an image or data format of its own is exported through the image or data
            /// service, whose settings choose the format).
            /// </summary>
            public static List<StiExportService> Exports { get; } = new List<StiExportService>
            {
                new StiHtmlExportService(),
                new StiHtml5ExportService(),
                new StiMhtExportService(),
                new StiTxtExportService(),
                new StiDataExportService(),
                new StiCsvExportService(),
                new StiDbfExportService(),
                new StiDifExportService(),
                new StiSylkExportService(),
                new StiXmlExportService(),
                new StiJsonExportService(),
                new StiImageExportService()
            };

            /// <summary>
            /// The configuration services of the viewers; the viewers take the first one.
            /// </summary>
            public static List<StiViewerConfigService> ViewerConfig { get; } = new List<StiViewerConfigService>
            {
                new StiViewerConfigService()
            };
        }
    }
}
